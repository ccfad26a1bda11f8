using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#if UNITY_ANDROID && !UNITY_EDITOR
#endif
using UnityEngine.Analytics;

public class AppRaterHelper : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void removeAppRator(){

		BackButtonScript.instance.backButtonPressed ();
	}

	public void onRateClick(){
		if (EventButtonUtility.NetworkAvailable(true,"Please connect to the network and try again.","OK")){
			RALVENIXGameConstants.RateUsDone = true;
			Application.OpenURL(RALVENIXGameConstants.AppRateURL);
			BackButtonScript.instance.backButtonPressed ();
		}
	}

	public void onRemindLaterClick()
	{
		BackButtonScript.instance.backButtonPressed ();
	}
}
