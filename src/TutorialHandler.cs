using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
#if UNITY_ANDROID && !UNITY_EDITOR
#endif
using UnityEngine.Analytics;

public class TutorialHandler : MonoBehaviour 
{
	public GameObject panel1;
	public GameObject panel2;
	public GameObject panel3;
	public GameObject panel3_1;
	public GameObject panel4;
	public GameObject panel5;
	public GameObject finalScreen;
	public GameObject mainScreen;
	public Sprite[] iPadSprites = new Sprite[0];
	public Sprite[] iPhoneSprites = new Sprite[0];
	public static TutorialHandler instance;

	void Awake(){
		instance = this;
	}

	void Start () 
	{
		if (!DeviceSize.isPhone ()) {
			resetForiPad ();
		} else {
			resetForiPhone ();
		}
	}

	void resetForiPad(){
		panel1.GetComponent<Image> ().sprite = iPadSprites [0];
		panel1.GetComponent<Image> ().SetNativeSize ();
		panel2.GetComponent<Image> ().sprite = iPadSprites [1];
		panel2.GetComponent<Image> ().SetNativeSize ();
		panel3.GetComponent<Image> ().sprite = iPadSprites [2];
		panel3.GetComponent<Image> ().SetNativeSize ();
		panel3_1.GetComponent<Image> ().sprite = iPadSprites [3];
		panel3_1.GetComponent<Image> ().SetNativeSize ();
		panel4.GetComponent<Image> ().sprite = iPadSprites [4];
		panel4.GetComponent<Image> ().SetNativeSize ();
		panel5.GetComponent<Image> ().sprite = iPadSprites [5];
		panel5.GetComponent<Image> ().SetNativeSize ();
	}

	void resetForiPhone(){
		panel1.GetComponent<Image> ().sprite = iPhoneSprites [0];
		panel1.GetComponent<Image> ().SetNativeSize ();
		panel2.GetComponent<Image> ().sprite = iPhoneSprites [1];
		panel2.GetComponent<Image> ().SetNativeSize ();
		panel3.GetComponent<Image> ().sprite = iPhoneSprites [2];
		panel3.GetComponent<Image> ().SetNativeSize ();
		panel3_1.GetComponent<Image> ().sprite = iPhoneSprites [3];
		panel3_1.GetComponent<Image> ().SetNativeSize ();
		panel4.GetComponent<Image> ().sprite = iPhoneSprites [4];
		panel4.GetComponent<Image> ().SetNativeSize ();
		panel5.GetComponent<Image> ().sprite = iPhoneSprites [5];
		panel5.GetComponent<Image> ().SetNativeSize ();
	}

	void OnEnable(){
		RALVENIXGameConstants.tutorialVisible=true;
		RALVENIXAdHelper.ToggleBanner(false);
		panel1.SetActive(true);
		panel2.SetActive(false);
		panel3.SetActive(false);
		panel3_1.SetActive(false);
		panel4.SetActive(false);
		panel5.SetActive(false);
		if (mainScreen != null) {
			mainScreen.SetActive (false);
		} 
		GAHelper.LogEvent ("Tutorial 1 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 1);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
	}

	void Update () 
	{

	}

	public void skipPressed()
	{
		if(panel1.activeSelf){
			GAHelper.LogEvent ("Tutorial 1 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 1);
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "skip");
		}else if(panel2.activeSelf){
			GAHelper.LogEvent ("Tutorial 2 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 2);
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "skip");
		}else if(panel3.activeSelf){
			GAHelper.LogEvent ("Tutorial 3 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 3);
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "skip");
		}else if(panel3_1.activeSelf){
			GAHelper.LogEvent ("Tutorial 4 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 4);
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "skip");
		}else if(panel4.activeSelf){
			GAHelper.LogEvent ("Tutorial 5 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 5);
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "skip");
		}else if(panel5.activeSelf){
			GAHelper.LogEvent ("Tutorial 6 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 6);
			GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "skip");
		}
		removeTutorialScreen();
	}
	public void panel1Tapped()
	{
		panel2.SetActive(true);
		panel1.SetActive(false);
		GAHelper.LogEvent ("Tutorial 1 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 2 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 1);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 2);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
	}
	public void panel2Tapped()
	{
		GAHelper.LogEvent ("Tutorial 2 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 3 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 2);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 3);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
		panel3.SetActive(true);
		panel2.SetActive(false);
	}
	public void panel3Tapped()
	{
		GAHelper.LogEvent ("Tutorial 3 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 4 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 3);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 4);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
		panel3_1.SetActive(true);
		panel3.SetActive(false);
	}
	public void panel3_1Tapped()
	{
		GAHelper.LogEvent ("Tutorial 4 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 5 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 4);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 5);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
		panel4.SetActive(true);
		panel3_1.SetActive(false);
	}
	public void panel4Tapped()
	{
		GAHelper.LogEvent ("Tutorial 5 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 6 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 5);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 6);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
		panel5.SetActive(true);
		panel4.SetActive(false);
	}
	public void panel5Tapped()
	{
		GAHelper.LogEvent ("Tutorial 6 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 7 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 6);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "tap");
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_no", 7);
		GAHelper.LogFireBaseEvent ("tutorial", "tutorial_action", "shown");
		finalScreen.SetActive(true);
		this.gameObject.SetActive(false);
	}	
	public void finalPressed()
	{
		finalScreen.SetActive(false);
		MainMenuScript.instance.mainMenuPanel.SetActive (true);
		RALVENIXGameConstants.tutorialVisible=false;
		GameMethods.unloadAdditive("Tutorial");
		RALVENIXAdHelper.ToggleBanner(true);
	}
	public void removeTutorialScreen(){
		RALVENIXGameConstants.tutorialVisible=false;
		GameMethods.unloadAdditive("Tutorial");
		Debug.Log("GameDatas.isSetting:::::::::::::::::"+GameDatas.isSetting);
	}
	
}
