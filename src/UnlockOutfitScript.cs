/*
 * Shows one outfit item in an unlock list. It splits the item ID on underscores, maps the leading
 * category to its thumbnail folder and bundled item count, and loads the thumbnail from bundled
 * resources or persistent storage. It then shows the item's coin price from
 * GameDatas.instance.itemCoinage and adds that price to the running total ProfilePage.CostCalc.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockOutfitScript : MonoBehaviour
{
     public Image itemImage;

     public Text coins;

    private List<Table> outfitList = new List<Table>();

    private Table table;
  
    private static Dictionary<string, int> bem;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void initObject(Table myT, Color col, int index)
	{
		Table table = new Table(myT);
	}

    public void initObject(string itemID, int arrIndex)
    {

        ResourceLoader myResourceManager = new ResourceLoader();
        string[] tempArr = itemID.Split(new string[]
        {
            "_"
        }, StringSplitOptions.None);
        // The last segment must be an integer, and this parse sits outside the try, so it throws
        // on bad IDs. For "jewelry_12", assetId is 12 and the folder becomes "jewellery".
        int assetId = int.Parse(tempArr[tempArr.Length - 1]);
        Debug.Log("assetId:::::::::::::::::::::::::::" + assetId + "::::::DKKKKKKKKKKKKKKKKKKKKKKKK::::" + tempArr[0]);

        // Writes the shared InGameScript.availableItem, and a category not listed keeps whatever
        // value was left there before.
        switch (tempArr[0])
        {
            case "top":
                InGameScript.availableItem = RALVENIXGameConstants.topCount;
                break;
            case "bottoms":
                tempArr[0] = "bottom";
                InGameScript.availableItem = RALVENIXGameConstants.pantCount;
                break;
            case "dress":
                InGameScript.availableItem = RALVENIXGameConstants.dressCount;
                break;
            case "swim":
                InGameScript.availableItem = RALVENIXGameConstants.beachCount;
                break;
            case "accessory":
                InGameScript.availableItem = RALVENIXGameConstants.accessoryCount;
                break;
            case "jewelry":
                tempArr[0] = "jewellery";
                InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
                break;
            case "shoes":
                InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
                break;
            case "bag":
                InGameScript.availableItem = RALVENIXGameConstants.bagCount;
                break;
            case "prop":
                InGameScript.availableItem = RALVENIXGameConstants.propCount;
                break;
        }

		// IDs up to the bundled count load from resources and higher ones from persistent files,
		// so with a count of 20, asset 21 is read from disk.
		if(assetId <= InGameScript.availableItem)
        {
            this.itemImage.sprite = ResourceLoader.Load(tempArr[0] + "_thumb/" + tempArr[0] + "_thumb_" + assetId);
        } else
        {
            this.itemImage.sprite = ResourceLoader.loadPersistantFile(tempArr[0] + "_thumb/" + tempArr[0] + "_thumb_" + assetId, null);
        }
        this.itemImage.GetComponent<Image>().preserveAspect = true;
        Debug.Log("itemID:::::::::::::::::" + itemID);
        try
        {
            // The text is set before the parse, so a price that does not parse still shows but is
            // not added; a missing ID throws into the empty catch.
            coins.text = (string)GameDatas.instance.itemCoinage[itemID]["coins"];
            Debug.Log("GameDatas.instance.itemCoinage [itemID]" + (string)GameDatas.instance.itemCoinage[itemID]["coins"]);
            // CostCalc grows on every call, so initialising the same item twice counts its price
            // twice.
            ProfilePage.CostCalc = ProfilePage.CostCalc + int.Parse((string)GameDatas.instance.itemCoinage[itemID]["coins"]);
            if (itemID.IndexOf("top") != -1)
            {
                Debug.Log("INSIDE IF::::::::::::::::::::::" + itemID);
            }
        }
        catch
        {
        }
    }
}
