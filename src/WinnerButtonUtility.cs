using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.IO;
using Prime31;


/// <summary>
/// Card for a finished event. It shows the player's rank when it is 10 or better and opens the
/// event's leaderboard on tap.
/// </summary>
public class WinnerButtonUtility : MonoBehaviour
{
	private Button button;
	public Image eventHeader;
	public GameObject inActivePanel;
	public GameObject rankPatch;
	public Text eventNameText;
	public Text rankText;
	public Text loadingText;


	private MainMenuScript parentScript;
	private int id;

	void Start ()
	{ 
	}
	
	/// <summary>
	/// The analytics events are logged after contestId and eventName are stored, since the second
	/// one reports the stored name.
	/// </summary>
	public void showWinners (string onlineImg, int id, string eventName)
	{
		RALVENIXGameConstants.showVoteWinPanel = true; 
		GameDatas.instance.contestId = id;
		GameDatas.instance.eventName = eventName;


		GAHelper.LogFireBaseEvent ("screen", "start_screen", "winner");
		GAHelper.LogFireBaseEvent ("select_winners", "event_name", GameDatas.instance.eventName);

		OnlineAPIHelper.instance.getLeaderBoardDetail ();
		GAHelper.LogEvent ("SW - See Winners", "Tap");
		GameDatas.instance.onlineInGameBG = onlineImg; 
	}

	private void onClickShowUnlockNotice ()
	{
		MainMenuScript.instance.displayOopsPanel ();
	}

	/// <summary>
	/// Same positional record as the voting card: 0 id, 1 name, 5 rank, 6 online image, 7 local
	/// header path.
	/// </summary>
	public void initPastEvents (XmlNodeList node)
	{
		id = int.Parse (node.Item (0).InnerText);
		string str = node.Item (1).InnerText.Trim ();
		Debug.Log ("str::::::::::::::::::::::::::" + str);
		eventNameText.text = str;
		int result;
		int myCoin = 0;
		// A rank of "--" or empty means no placing, so the badge is hidden. Any other non-numeric
		// text makes int.Parse throw.
		if (node.Item (5).InnerText == "--" || node.Item (5).InnerText == string.Empty) {
			rankPatch.SetActive (false);
		} else
		if (int.Parse (node.Item (5).InnerText) <= 10) {
			bool isParsable = Int32.TryParse (((object)node.Item (5).InnerText).ToString (), out result);
			if (isParsable) { 
				// Languages without their own text fall back to the English label.
				if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.French)
					rankText.text = "Ton rang:" + (result).ToString ();
				else if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.English)
					rankText.text = "Your Rank:" + (result).ToString ();
				else if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.German)
					rankText.text = "Deine Platzierung:" + (result).ToString ();
				else if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.Italian)
					rankText.text = "Il tuo punteggio:" + (result).ToString ();
				else if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.Spanish)
					rankText.text = "Tu puntuación:" + (result).ToString ();
				else if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.Portuguese)
					rankText.text = "Sua classificação:" + (result).ToString ();
				else if (RALVENIXGameConstants.currentLanguage == (int)EnumLanguage.Indonesian)
					rankText.text = "Ranking Kamu:" + (result).ToString ();
				else
					rankText.text = "Your Rank:" + (result).ToString ();
			}
			
		} else {
			rankPatch.SetActive (false);
		}
        
		button = GetComponent<Button> ();
		button.onClick.AddListener (() => {
			showWinners (node.Item (6).InnerText.Trim (), id, str);       
		});
		// The id is padded to four digits, so id 7 logs "Event_Header/event_header_0007". The
		// image itself comes from item 7.
		Debug.Log ("Event_Header/event_header_" + id.ToString ("0000"));
		// The loading text is hidden only when a local header loaded. Otherwise it keeps its scene
		// state.
		if (LoadPNG (node.Item (7).InnerText.Trim ()) != null) { 
			eventHeader.sprite = LoadPNG (node.Item (7).InnerText.Trim ());
			eventHeader.SetNativeSize ();
			loadingText.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Returns null when the file is missing or unreadable. The sprite covers the whole texture
	/// with a centred pivot.
	/// </summary>
	public Sprite LoadPNG (string filePath)
	{ 
		Texture2D tex = null;
		Debug.Log ("JJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJ");
		if (File.Exists (filePath)) {
			Debug.Log ("Entering LoadPNG File Exists");
			try {
				byte[] fileData = File.ReadAllBytes (filePath);
				Debug.Log ("File Data: " + fileData);
				tex = new Texture2D (2, 2, TextureFormat.RGBA32, false);
				Debug.Log ("Tex Created");
				if (fileData != null)
					tex.LoadImage (fileData);
			} catch (Exception e) {
				Debug.Log ("Error Reading PNG Bytes: " + e);


			}
			Debug.Log ("Exiting LoadPNG File Exists");
		}
		if (tex) {
			Debug.Log ("REturning Texture");
			return Sprite.Create (tex, new Rect (0.0f, 0.0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		} else {
			Debug.Log ("Returning Texture As Null");
			return null;
		}
	}

	/// <summary>
	/// Returns false when the device reports no network, and shows a native Android alert if
	/// showPrompt is set.
	/// </summary>
	public static bool NetworkAvailable (bool showPrompt = true,
	                                     string message = "Please connect to the network and try again.",
	                                     string buttonName = "OK")
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			if (showPrompt)
				EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", 
				                           "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			
			return false;
		} else {
			return true;
		}
	}
}
