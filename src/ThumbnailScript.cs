/*
 * Fills one thumbnail button in an item grid from a Table row and wires up its click. initObject
 * starts the initObj coroutine. The coroutine loads the sprite from bundled resources or from the
 * persistent download folder, derives an item id from the sprite name and looks up the item's coin
 * price. It then routes clicks either to the locked flow or straight to applying the item. The
 * recommended and must-have lists can then switch on a tag and hide the price badges. Every click
 * handler forwards to the shared InGameScript instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;


public class ThumbnailScript : MonoBehaviour {

	public Image image;
	public Image tagHot;
	public Image tagRecomnded;
	public Image tagMusthave;
	public Image taggedItemCost;
	public Image lockedImage;
	public Image coinImg;
	public Image freeImg;
	public Image confirmBtn;
	public Text coins;
	public Text tagItemCoin;
	Button btn;

	Table table;

	void Start () {
		btn = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Builds a new Table from myT with colorOptions set to -2, then tints the image with col.
	/// </summary>
	public void initObject(Table myT, Color col,int index) { 
		Table temp = new Table(myT);
		temp.colorOptions = -2;
		initObject(temp,index);
		image.color = col;

	}

	public void initObject(Table myT,int canvasIndex) {


		StartCoroutine(initObj(myT,canvasIndex));

	}

	


	IEnumerator initObj(Table myT, int canvasIndex) {
		table = myT;
		ResourceLoader res = new ResourceLoader ();
		// Defers all loading by one frame.
		yield return null;

		string[] myArr1 = table.getThumbnailPath().Split(new char[]{'_'});
		int assetId = int.Parse (myArr1[myArr1.Length-1]);
		try {
			// Ids up to InGameScript.availableItem load from bundled resources, and higher ids
			// load from the persistent folder. If a load throws, the error is logged and the
			// coroutine continues.
			if(assetId <= InGameScript.availableItem) {
				image.sprite = ResourceLoader.Load(table.getThumbnailPath());
			} else {
				image.sprite = ResourceLoader.loadPersistantFile(table.getThumbnailPath(),null);
			}
			
		} 
		catch  {
			Debug.LogError("Cant find Image ----- "+table.getThumbnailPath());
		}
		
		if(image.sprite==null) {
			Debug.LogError("Cant find Image ----- "+table.getThumbnailPath());
		}


		string myString = image.sprite.name;
		// The id joins the first and third underscore-separated parts of the sprite name; for
		// example, "top_x_7" gives "top_7". The prefixes "jewellery" and "bottom" become "jewelry"
		// and "bottoms".
		string[] myArr = myString.Split (new char[]{ '_' });
		string myId = string.Empty;

		if (myArr [0] == "jewellery") {
			myId = "jewelry_"+myArr [2];
		} else if (myArr [0] == "bottom") {
			myId = "bottoms_"+myArr [2];
		} else {
			myId = myArr [0] + "_" + myArr [2];
		}
		int itemID = int.Parse (myArr [2]);

		table.score = getUnLockValue(myId);

		
		lockedImage.gameObject.SetActive(false);
		if (btn==null) {
			btn = GetComponent<Button>();
		}
		
		// Only rows that are still locked and have a positive price get the coin badge and the
		// locked click handler. Everything else goes straight to takeAction. Each run of initObj
		// adds a listener rather than replacing the existing ones.
		if(myT.lockState.Equals("locked") && table.score > 0) {
			string aVar = table.score.ToString();
			coins.text = aVar;
			tagItemCoin.text = aVar;
			btn.onClick.AddListener(() => {itsLocked(myId,table.score);} );
			coinImg.gameObject.SetActive(true);


		} else {
			btn.onClick.AddListener(() => {takeAction(myId);} );
			freeImg.gameObject.SetActive(false);
		}

		for (int i = 0; i < GameDatas.instance.recommended.Length; i++) {
			if (myId == GameDatas.instance.recommended[i]) {
				{
					tagRecomnded.gameObject.SetActive (true);
					coinImg.gameObject.SetActive(false);
					freeImg.gameObject.SetActive(false);
					break;
				}
			}

		}
		for (int i = 0; i < GameDatas.instance.mustHave.Length; i++) {
			if (myId == GameDatas.instance.mustHave[i]) {
				{
					tagMusthave.gameObject.SetActive (true);
					coinImg.gameObject.SetActive(false);
					freeImg.gameObject.SetActive(false);
					break;
				}
			}
			
		}
		
	}

	/// <summary>
	/// Returns the "coins" field of the item's itemCoinage entry, or 0 when the entry is missing or
	/// its value cannot be read as an int.
	/// </summary>
	int getUnLockValue(string itemID) {
		int retVal = 0;
		if (GameDatas.instance.itemCoinage[itemID] != null) {
			try {
				retVal = GameDatas.instance.itemCoinage [itemID] ["coins"].AsInt;
			} catch {
				retVal = 0;
			}
		}
		return retVal;

	}
	
	/// <summary>
	/// Stores the item and its price on InGameScript. If the balance covers the price, it shows the
	/// unlock screen; otherwise it logs an analytics event tagged by contest mode and shows the
	/// not-enough-coins screen. Both paths end by passing the row to takeActionFromLockedThumbnail.
	/// </summary>
	void itsLocked(string itemID,int unlockCoins) {

		InGameScript.instance.currentItem = itemID;
		InGameScript.instance.unlockCoin = unlockCoins;

		if(unlockCoins <= RALVENIXGameConstants.coinBalance) {
			InGameScript.instance.displayLockedScreen(itemID,unlockCoins);
		} else {
			if(GameDatas.instance.onlineContest){
				GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
			} else {
				GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
			}
			InGameScript.instance.displayNotEnoughCoin(itemID, unlockCoins);
		}




		InGameScript.instance.takeActionFromLockedThumbnail(table);
	}

	void itHasColorOptions() {
		InGameScript.instance.displayMultiColorPanel(table);
	}

	/// <summary>
	/// Shows the normal preview button in place of the grey one, then applies the row through
	/// takeActionFromThumbnail.
	/// </summary>
	void takeAction(string itemID) {

		InGameScript.instance.lockedItemApplied = false;
		if (!InGameScript.instance.lockedItemApplied) {
			InGameScript.instance.PreviewButtonGrey.gameObject.SetActive (false);
			InGameScript.instance.PreviewButton.gameObject.SetActive (true);
		}
		InGameScript.instance.takeActionFromThumbnail(table);
	}

	public void unlockItem() {
	}

	void takeActionWithColor() {
		InGameScript.instance.takeActionFromThumbnail(table,image.color,false);
	}
}
