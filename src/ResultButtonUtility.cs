using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward row: adds its coin amount to the menu's running total and closes the popup on tap.
/// </summary>
public class ResultButtonUtility : MonoBehaviour
{
	
	private Button button;
	public Text eventNameText;
	public Text coinText;
	private MainMenuScript parentScript;
	private int id;
	// Use this for initialization
	void Start ()
	{ 
	}
	
	public void initWinner (System.Xml.XmlNodeList node)
	{
		id = int.Parse (node.Item (0).InnerText);
		string str = node.Item (1).InnerText.Trim ();
		eventNameText.text = str;
		int result = 0;
		// Non-numeric text leaves both the total and the label unchanged. Each call adds again, so
		// a row initialised twice counts twice.
		bool isParsable1 = int.TryParse (((object)node.Item (4).InnerText).ToString (), out result);
		if (isParsable1) {
			MainMenuScript.instance.totalReward += result;
			coinText.text = result.ToString ();
		}
		button = GetComponent<Button> (); 
		button.onClick.AddListener (() => {
			removePopup ();   
		});
	}

	public void removePopup ()
	{  
		GameMethods.unloadAdditive ("PopUp"); 
	}
}
