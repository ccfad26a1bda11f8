/*
 * Drives one tile in the purchase grid. AssetPurchase.displayAllItems spawns it and calls
 * initObject, which loads the thumbnail, chooses the paid, owned or free display and wires the
 * click handler. A paid tile's click publishes its ID and price to GameDatas and opens the shared
 * popup in the affordable or short-of-coins state. A free tile shows the free tag instead. Only
 * one tile shows its selection marker at a time: removeSelection clears every tile in
 * AssetPurchase.thumbnailsGameObject first.
 */
using UnityEngine;
using UnityEngine.UI;
using MyGame;

public class BuyBotLook : MonoBehaviour {

    public Image itemImage;
    public Image ownedPatch;
    public Image coinPatch;
    public Image selectionPatch;

    public Text coins;

    //table
    Table table;
    /// <summary>
    /// itemId and coinToUnlock are set at the end of initObject and read by purchaseItem.
    /// </summary>
    string itemId;
    private RectTransform thisObject;
    private int coinToUnlock;
    private Button button;



    void Start()
    {
        thisObject = base.gameObject.GetComponent<RectTransform>();

    }

    /// <summary>
    /// GetComponentInChildren&lt;Transform&gt; returns the tile's own transform, so Find looks for
    /// a direct child named "selection". A tile without that child throws a NullReferenceException
    /// here.
    /// </summary>
    public void removeSelection()
    {
        foreach (GameObject item in AssetPurchase.instance.thumbnailsGameObject)
        {
            Transform _selectionPatch = item.GetComponentInChildren<Transform>().Find("selection");
            _selectionPatch.gameObject.SetActive(false);
        }
    }
    public void showFreeTag()
    {
        removeSelection();
        selectionPatch.gameObject.SetActive(true);
        if(AssetPurchase.instance != null)
        {
            AssetPurchase.instance.enoughCoinPopup.SetActive(false);
            AssetPurchase.instance.freeItemTag.SetActive(true);
        }         
    }

    //purchaseItem
    public void purchaseItem()
    {
        removeSelection();
        selectionPatch.gameObject.SetActive(true);
        if (AssetPurchase.instance != null)
        {            
            AssetPurchase.instance.freeItemTag.SetActive(false);
        }
        GameDatas.unlockCost = coinToUnlock;
        GameDatas.currentItem = itemId;
        // The comparison is strict, so an equal balance can buy. For example, a balance of 100 and
        // a price of 100 shows the buy button.
        if(coinToUnlock > RALVENIXGameConstants.coinBalance)
        {
            if(AssetPurchase.instance != null)
            {
                AssetPurchase.instance.enoughCoinPopup.SetActive(true);
                AssetPurchase.instance.buyNowButton.SetActive(false);
                AssetPurchase.instance.handleNotEnoughCoinText();
            }
            
        }
        else
        {
            if (AssetPurchase.instance != null)
            {
                AssetPurchase.instance.enoughCoinPopup.SetActive(true);
                AssetPurchase.instance.handleEnoughCoinText();
                AssetPurchase.instance.buyNowButton.SetActive(true);
            }
        }
    }
    
    public void initObject(string itemName, int unlockCoin, string thumbLocation)
    {
        string[] temp = itemName.Split('_');  // top / 01
        // The last underscore segment of the ID is the item number, for example 5 for "top_05".
        int index = int.Parse(temp[temp.Length - 1]);  // 01
        switch (temp[0])
        {
            case "top": InGameScript.availableItem = RALVENIXGameConstants.topCount;
                break;
            case "bottoms": InGameScript.availableItem = RALVENIXGameConstants.pantCount;
                break;
            case "dress": InGameScript.availableItem = RALVENIXGameConstants.dressCount;
                break;
            case "swim": InGameScript.availableItem = RALVENIXGameConstants.beachCount;
                break;
            case "accessory": InGameScript.availableItem = RALVENIXGameConstants.accessoryCount;
                break;
            case "jewelry": InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
                break;
            case "shoes": InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
                break;
            case "bag": InGameScript.availableItem = RALVENIXGameConstants.bagCount;
                break;           
        }
        // Numbers up to the category's available count load from bundled resources, and higher
        // numbers load from persistent storage. Categories with no case here keep whatever count
        // was last set.
        if (index <= InGameScript.availableItem)
        {
            itemImage.sprite = ResourceLoader.Load(thumbLocation);
        }
        else
        {
            itemImage.sprite = ResourceLoader.loadPersistantFile(thumbLocation);
        }
        // A tile whose sprite fails to load is hidden, but it is still wired up below.
        if (itemImage.sprite == null)
            base.gameObject.SetActive(false);
        button = base.GetComponent<Button>();
        // The tile has three states: priced and not yet bought shows the coin badge and opens the
        // purchase popup; bought shows the owned badge and drops its listeners; a price of 0 shows
        // no badge and opens the free tag.
        if (!UserPrefs.isItemUnlockedByCoin(itemName) && unlockCoin > 0)
        {
            coins.text = unlockCoin.ToString();
            button.onClick.AddListener(() => { purchaseItem(); });
            ownedPatch.gameObject.SetActive(false);
            coinPatch.gameObject.SetActive(true);
        }
        else if (UserPrefs.isItemUnlockedByCoin(itemName))
        {
            coins.text = string.Empty;
            ownedPatch.gameObject.SetActive(true);
            coinPatch.gameObject.SetActive(false);
            button.onClick.RemoveAllListeners();
        }
        else
        {
            coins.text = string.Empty;
            ownedPatch.gameObject.SetActive(false);
            coinPatch.gameObject.SetActive(false);
            button.onClick.AddListener(() => { showFreeTag(); });
        }

        itemId = itemName;
        coinToUnlock = unlockCoin;
    }

   
}
