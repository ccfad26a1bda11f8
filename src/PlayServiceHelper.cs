/*
 * Scene-held wrapper over the Play Games plugin whose Awake stores the latest instance in the
 * static field. Callers such as the intro screen's achievement reporting therefore need one in the
 * loaded scene.
 */
using UnityEngine;

public class PlayServiceHelper : MonoBehaviour 
{
	public static PlayServiceHelper instance;
	 

	private bool _hasFriends;

	void Awake()
	{
		instance = this;
	}

	public void authenticateplayer()
	{
		Prime31.PlayGameServices.authenticate();
	}

	public void reportAchivement(string achievementID)
	{
		Prime31.PlayGameServices.unlockAchievement(achievementID, true);
	}

	public void showachievement()
	{
		Prime31.PlayGameServices.showAchievements();
	}

	 
	public bool isAuthenticated()
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
			return true;
		}
		else
		{
			return false;
 		}
	}
}
