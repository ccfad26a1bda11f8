/*
 * Wraps Prime31 Play Game Services calls in static helpers for sign-in, unlocking achievements and
 * opening the achievements screen, with one component instance kept alive across scenes. Sign-in
 * and unlock each subscribe a pair of handlers to GPGManager events, and the handler that fires
 * first removes both. A successful sign-in copies the local player's id, name and avatar URL into
 * RALVENIXGameConstants and then asks OnlineAPIHelper to register the user.
 */
using UnityEngine;
using Prime31;

public class GooglePlus : MonoBehaviour
{
	public static GooglePlus insScript = null;

	/// <summary>
	/// The first instance survives scene loads and becomes insScript; any later copy destroys its
	/// own GameObject, so only one stays alive.
	/// </summary>
	void Awake()
	{

		if (insScript == null)
		{
			DontDestroyOnLoad(gameObject);
			insScript = this;
		}
		else if (insScript != this)
		{
			Destroy(gameObject);
		}
	}

	public static bool IsSignedIn()
	{
		return PlayGameServices.isSignedIn();
	}

	/// <summary>
	/// Without a network connection only a toast is shown; when connected but not signed in, it
	/// starts sign-in instead of opening the dashboard, so the user has to call it again
	/// afterwards.
	/// </summary>
	public static void AchievementDashboard()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (IsSignedIn())
			{
				Debug.Log("Show Achievements");
				PlayGameServices.showAchievements();
			}
			else
			{
				SignIn();
			}
		}
		else
		{
			EtceteraAndroid.showToast("No Internet Connection", false);
		}
	}

	public static void Achievement(string id)
	{
		PlayGameServices.unlockAchievement(id, true);
		Prime31.GPGManager.unlockAchievementFailedEvent += handleUnlockAchievementFailed;
		Prime31.GPGManager.unlockAchievementSucceededEvent += handleUnlockAchievementSucceed;
	}

	public static void SignIn()
	{
		Prime31.PlayGameServices.authenticate();

		Prime31.GPGManager.authenticationSucceededEvent += authenticationSuccess;
		Prime31.GPGManager.authenticationFailedEvent += authenticationFail;
	}

	/// <summary>
	/// Player info is read only after authentication has succeeded, and the three stored fields are
	/// assigned before registerUser is called.
	/// </summary>
	private static void authenticationSuccess(string obj){

		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUri:" + PlayGameServices.getLocalPlayerInfo().avatarUri);
		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUrl:" + PlayGameServices.getLocalPlayerInfo().avatarUrl);

		Debug.Log("Sign In SuccessPlayGameServices.getLocalPlayerInfo().avatarUriHires:" + PlayGameServices.getLocalPlayerInfo().avatarUriHiRes);
		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUrlHires:" + PlayGameServices.getLocalPlayerInfo().avatarUrlHiRes);

		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().title:" + PlayGameServices.getLocalPlayerInfo().title);

		RALVENIXGameConstants.googlePlayerId = PlayGameServices.getLocalPlayerInfo().playerId;
		RALVENIXGameConstants.googlePlayerName = PlayGameServices.getLocalPlayerInfo().name;
		RALVENIXGameConstants.googlePlayerAvatarUrl = PlayGameServices.getLocalPlayerInfo().avatarUrl;

		OnlineAPIHelper.instance.registerUser();

		Prime31.GPGManager.authenticationSucceededEvent -= authenticationSuccess;
		Prime31.GPGManager.authenticationFailedEvent -= authenticationFail;
	}
	private static void authenticationFail(string obj){
		Debug.Log("Sign In Failed: " + obj);
		Prime31.GPGManager.authenticationSucceededEvent -= authenticationSuccess;
		Prime31.GPGManager.authenticationFailedEvent -= authenticationFail;
    }
    

	/// <summary>
	/// Both unlock handlers are removed together here and on success, so a single result ends the
	/// subscription pair.
	/// </summary>
	private static void handleUnlockAchievementFailed(string str1, string str2)
	{
		Debug.Log("Achievement Failed: "+ str1+", "+str2);
		
		Prime31.GPGManager.unlockAchievementFailedEvent -= handleUnlockAchievementFailed;
		Prime31.GPGManager.unlockAchievementSucceededEvent -= handleUnlockAchievementSucceed;
	}
	private static void handleUnlockAchievementSucceed(string str1, bool boo1)
	{
		Debug.Log("Achievement Success: " + str1 + ", " + boo1);
		Prime31.GPGManager.unlockAchievementFailedEvent -= handleUnlockAchievementFailed;
		Prime31.GPGManager.unlockAchievementSucceededEvent -= handleUnlockAchievementSucceed;
	}
}
