/*
 * Drives one category button on the lower canvas. initObject sets the button's localization key,
 * its category and the InGameScript that owns it. A click deselects the button stored in
 * GameDatas.lowerCanvasSelected, selects this one and passes its category to the owner, so only
 * one button shows as selected at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasCategory : MonoBehaviour {

	Button button;
	public Image selectedSprite;
	public Image unSelectedSprite;

	public Text myText;
	MyGame.SubCategory myCat;
	InGameScript parentScript;

	void Start () {

		button = GetComponent<Button>();
		button.onClick.AddListener(() => {clickedButton();} );
	}

	public MyGame.SubCategory getMe() {
		
		return myCat;
	}

	public void clickedButton() {
		if(GameDatas.instance.lowerCanvasSelected!=null) {
			GameDatas.instance.lowerCanvasSelected.setSelected(false);
		}
		GameDatas.instance.lowerCanvasSelected = this;
		setSelected(true);
		parentScript.performLowerCanvasClick(myCat);

	}

	public void setSelected(bool b) {
		if(b) {
			unSelectedSprite.gameObject.SetActive(false);
			selectedSprite.gameObject.SetActive(true);
		} else {
			unSelectedSprite.gameObject.SetActive(true);
			selectedSprite.gameObject.SetActive(false);
		}

	}


	/// <summary>
	/// Text values other than the three listed leave the localization key unchanged. This must run
	/// before any click, because clickedButton calls parentScript.
	/// </summary>
	public void initObject(string text, MyGame.SubCategory myCat, InGameScript ing) {

		switch(text) {
			case "HAIRSTYLE" : myText.GetComponent<TextLocalize>().key = "hairstyle";
							   break;
			case "CLOSET" : myText.GetComponent<TextLocalize>().key = "closetbutton";
							break;
			case "ITEMS" : myText.GetComponent<TextLocalize>().key = "itemsbutton";
						   break;
		}


		this.myCat = myCat;
		parentScript = ing;
	}
}
