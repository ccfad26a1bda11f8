using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.IO;
using Prime31;
using Firebase.Analytics;

/// <summary>
/// Card for one open voting event. It counts the voting window down each frame and opens the event
/// when tapped.
/// </summary>
public class VoteButtonUtility : MonoBehaviour
{

	private Button button;
	public Image eventHeader;
	public GameObject imagepatch;
	public GameObject inActivePanel;
	public Text eventText;
	public Text timeText;
	public Text imageAvailable;
	public Text loadingText;
	public Text txtDescription;


	public float votingEndTime;
	private MainMenuScript parentScript;
	private int id;
	public bool listModified;

	public int rewardCoin = 20;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the countdown reaches zero the card stops ticking, so ModifyVoteEventList is called
		// at most once per card.
		if (!listModified) {
			votingEndTime -= Time.deltaTime;

			TimeSpan t = TimeSpan.FromSeconds (votingEndTime);
			double sec = t.TotalSeconds;
			t = TimeSpan.FromSeconds (sec);
			string str = string.Empty;
			// A day or more shows only whole days. For example, 90000 seconds gives "1 Day" and
			// 200000 gives "2 Days".
			if (t.Days > 0) {
				if (t.Days == 1) {
					str = t.Days + " Day";
				} else {
					str = t.Days + " Days";
				}
			} else {
				// Under a day the label is hh:mm:ss, so 3725 seconds shows "01:02:05".
				str = string.Format ("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
			}
			timeText.text = str;
			if (sec <= 0) {
				timeText.text = "00:00:00";
				listModified = true;
				MainMenuScript.instance.ModifyVoteEventList (this.gameObject);
			}


		}
	}

	/// <summary>
	/// Only a signed-in player gets the contest stored and its image requested. Otherwise the
	/// sign-in popup is loaded additively, though showVoteWinPanel is set either way.
	/// </summary>
	public void showVoteEvent (string onlineImg, int id, string eventName)
	{ 
		RALVENIXGameConstants.showVoteWinPanel = true; 
		if (GooglePlus.IsSignedIn ()) {
			GameDatas.instance.contestId = id;
			GameDatas.instance.eventName = eventName;
			GameDatas.instance.onlineInGameBG = onlineImg; 
			RALVENIXGameConstants.votingRewardCoin = rewardCoin;
			RALVENIXGameConstants.pageNum = 1;
			OnlineAPIHelper.instance.getVotingImage ();
		} else {
			GameMethods.loadAdditive ("PopUp", "SignInPanel");
		}
	}

	/// <summary>
	/// node is one event record read by position: 0 id, 1 name, 2 seconds left, 6 online image, 7
	/// local header path, 8 image-available text, 9 reward coins, 10 description. A non-numeric id,
	/// time or reward throws.
	/// </summary>
	public void initVoteEvents (XmlNodeList node)
	{
		id = int.Parse (node.Item (0).InnerText);
		string str = node.Item (1).InnerText.Trim ();
		eventText.text = str;
        
		str = node.Item (10).InnerText.Trim ();
		print ("str::::::::::::::::::::::::" + str + ":::::this.id::::" + id);

		txtDescription.text = str;
        
		string vEnd = node.Item (2).InnerText.Trim ();
        
		rewardCoin = Convert.ToInt32 (node.Item (9).InnerText.Trim ());
		Debug.Log ("rewardCoin:::" + rewardCoin);

		votingEndTime = Convert.ToInt32 (vEnd);
        
		// This first label ignores days, so 90000 seconds shows "01:00:00" until Update replaces
		// it with the day count.
		TimeSpan t = TimeSpan.FromSeconds (votingEndTime);
		string str1 = string.Format ("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
        
		timeText.text = str1;

		Debug.Log ("<color=yellow>node.Item (8).InnerText.Trim ();:::::</color>" + node.Item (8).InnerText.Trim ());
		Debug.Log ("str:::::::" + str);
		Debug.Log ("str:::::::" + node.Item (6).InnerText.Trim ());
		Debug.Log ("str:::::::" + LoadPNG (node.Item (7).InnerText.Trim ()));
		imageAvailable.text = node.Item (8).InnerText.Trim ();

		button = GetComponent<Button> ();
		// The lambda captures node, so the image and name are read from it again on each tap.
		button.onClick.AddListener (() => {
			showVoteEvent (node.Item (6).InnerText.Trim (), id, node.Item (1).InnerText.Trim ());       
		});

		if (LoadPNG (node.Item (7).InnerText.Trim ()) != null) { 
			eventHeader.sprite = LoadPNG (node.Item (7).InnerText.Trim ());
			eventHeader.SetNativeSize ();
		} else {
			loadingText.gameObject.SetActive (true);
		}

		// The header Image is registered under the raw id text plus "-promo". A second card with
		// the same id overwrites the entry.
		GameDatas.instance.onlineImageMapping [node.Item (0).InnerText + "-promo"] = eventHeader; 
	}

	/// <summary>
	/// Returns null when the file is missing or cannot be read. The sprite covers the whole texture
	/// with a centred pivot.
	/// </summary>
	public Sprite LoadPNG (string filePath)
	{ 
		Texture2D tex = null;
		if (File.Exists (filePath)) {
			try {
				byte[] fileData = File.ReadAllBytes (filePath);
				tex = new Texture2D (2, 2, TextureFormat.RGBA32, false);
				if (fileData != null)
					tex.LoadImage (fileData);
			} catch (Exception e) {
				Debug.Log ("Error Reading PNG Bytes: " + e);


			}

		}
		if (tex) {
			return Sprite.Create (tex, new Rect (0.0f, 0.0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		} else {
			return null;
		}
	}
}
