/*
 * Builds a grid of purchasable outfit thumbnails and runs the coin purchase flow behind them.
 * Start publishes this component as the static instance, then displayAllItems turns each item's
 * thumbnail path into an item ID, looks up its coin price and spawns a tile whose BuyBotLook
 * component takes the ID, price and path. A tapped tile writes GameDatas.unlockCost and
 * GameDatas.currentItem and calls one of the two text handlers here. The popup buttons then call
 * openStore or unlockSpecificItem, which read those same shared values. unlockSpecificItem unlocks
 * the matching table row, charges the coins, updates counters and the cloud record, and rebuilds
 * the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using MyGame;

public class AssetPurchase : MonoBehaviour
{

    public Text coinBalanceText;
    public Text coinRequiredText;
    /// <summary>
    /// Shown instead of coinRequiredText when the balance is below the price.
    /// </summary>
    public Text notenoughCoinText;
    /// <summary>
    /// Hidden by BuyBotLook.purchaseItem when the balance is short, so the unlock path can only
    /// start when the player can pay.
    /// </summary>
    public GameObject buyNowButton;
    /// <summary>
    /// Shared confirmation popup. It is hidden on Start and again at the start of both openStore
    /// and unlockSpecificItem.
    /// </summary>
    public GameObject enoughCoinPopup;

    /// <summary>
    /// Spawned once per listed item. It must carry a BuyBotLook component and a child named
    /// "selection", which BuyBotLook.removeSelection looks up by name.
    /// </summary>
    public GameObject lockedItemPrefab;
    public GameObject itemContainer;
    public GameObject currentTappedItem;
    /// <summary>
    /// Shown by BuyBotLook.showFreeTag for tiles with no price, and hidden again when a paid tile
    /// is tapped.
    /// </summary>
    public GameObject freeItemTag;

    /// <summary>
    /// Set in Start. Tiles reach the popup, texts and tile list through it, and they check it for
    /// null before use.
    /// </summary>
    public static AssetPurchase instance;
    /// <summary>
    /// Every tile currently in the grid, replaced on each rebuild. BuyBotLook.removeSelection walks
    /// it to clear every selection marker.
    /// </summary>
    public List<GameObject> thumbnailsGameObject;


    void Start()
    {
        // Assigned before the grid is built, so tiles created below can reach this component once
        // they are tapped.
        instance = this;

        displayAllItems();

        enoughCoinPopup.SetActive(false);
        // Records the event name and the access source held in BotLookAccessed each time the
        // screen opens.
        GAHelper.LogFireBaseEvent("buy_these_items", "event_name", GameDatas.instance.eventName);
        GAHelper.LogFireBaseEvent("buy_these_items", "source", RALVENIXGameConstants.BotLookAccessed);
    }

    /// <summary>
    /// Rebuilds the grid from scratch; it is called on Start and after every purchase. An exception
    /// in any step ends the rebuild and keeps the tiles made so far, because the catch below
    /// swallows it.
    /// </summary>
    public void displayAllItems()
    {
        try
        {
            foreach (Transform child in itemContainer.transform)
            {
                // Unity destroys objects at the end of the frame, so old tiles are still present
                // while the new ones are added below.
                UnityEngine.GameObject.Destroy(child.gameObject);
            }
            // A fresh list, so removeSelection never walks tiles from the previous build.
            thumbnailsGameObject = new List<GameObject>();
            // Only the first list in purchasableItems is shown.
            foreach (Table items in GameDatas.instance.purchasableItems[0])
            {
                // Hair, Eyes and Lips items are left out of this grid, although unlockSpecificItem
                // has cases for eyes and lips.
                if (items.getCategory() != MyGame.Category.Hair &&
                    items.getCategory() != MyGame.Category.Eyes &&
                    items.getCategory() != MyGame.Category.Lips)
                {


                    string[] temp = items.getThumbnailPath().Split('_');

                    // The last underscore segment must be numeric. Otherwise int.Parse throws, and
                    // that ends the whole rebuild.
                    int index = int.Parse(temp[temp.Length - 1]);  // 01
                    // Sets the shared InGameScript.availableItem to the stock count of the matched
                    // category. If no case matches, the previous value is kept.
                    switch (temp[0])
                    {
                        case "top": InGameScript.availableItem = RALVENIXGameConstants.topCount;
                            break;
                        case "bottoms":
                            {
                                temp[0]= "bottom";
                                InGameScript.availableItem = RALVENIXGameConstants.pantCount;
                            }
                            break;
                        case "dress": InGameScript.availableItem = RALVENIXGameConstants.dressCount;
                            break;
                        case "swim": InGameScript.availableItem = RALVENIXGameConstants.beachCount;
                            break;
                        case "accessory": InGameScript.availableItem = RALVENIXGameConstants.accessoryCount;
                            break;
                        case "jewelry":
                            {
                                temp[0] = "jewellery";
                                InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
                            }
                            
                            break;
                        case "shoes": InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
                            break;
                        case "bag": InGameScript.availableItem = RALVENIXGameConstants.bagCount;
                            break;
                        case "prop": InGameScript.availableItem = RALVENIXGameConstants.propCount;
                            break;
                    }
                    string itemID;
                    string thumbLocation = items.getThumbnailPath();


                    // The ID is taken from the second slash-separated segment of the path. A path
                    // with no '/' throws here.
                    string[] s_temp = thumbLocation.Split('/'); 
                    itemID = s_temp[1];



                    // Rebuilds the ID as category plus third segment, dropping the middle part and
                    // renaming "jewellery" to "jewelry" and "bottom" to "bottoms". For example,
                    // segment "bottom_x_03" gives sc_temp ["bottom","x","03"] and the ID
                    // "bottoms_03". A segment with fewer than three parts throws.
                    string[] sc_temp = itemID.Split('_');
                    string tempId = string.Empty;
                    if (sc_temp[0] == "jewellery")
                        tempId =  "jewelry_"+sc_temp[2];
                    else
                    {
                        if (sc_temp[0] == "bottom")
                            tempId = "bottoms_" + sc_temp[2];
                        else
                            tempId = sc_temp[0] + "_" + sc_temp[2];
                    }
                    
                    //top_01
                    itemID= tempId;

                    int index1 = int.Parse(sc_temp[2]);

                    // The price is also written back into the item's score field.
                    int unlockcoinValue = getUnLockValue(itemID);
                    items.score = unlockcoinValue;

                    // The tile is parented under the container, tracked for selection clearing,
                    // and given the rewritten ID, the price and the unmodified thumbnail path.
                    GameObject item = (GameObject)Instantiate(lockedItemPrefab, itemContainer.transform);
                    thumbnailsGameObject.Add(item);
                    BuyBotLook buyBotLook = item.GetComponent<BuyBotLook>();
                    buyBotLook.initObject(itemID, unlockcoinValue, thumbLocation);
                }
            }
        }
        catch
        {

        }
    }



    /// <summary>
    /// Looks up the item's entry in itemCoinage and returns its "coins" value, or 0 when the lookup
    /// yields null. A price of 0 makes BuyBotLook show the item as free rather than purchasable.
    /// </summary>
    private int getUnLockValue(string itemID)
    {
        int coinValue = 0;
        if (GameDatas.instance.itemCoinage[itemID] != null)
        {
            coinValue = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
        }
        return coinValue;
    }


    /// <summary>
    /// Puts the popup in its affordable state by showing the cost prompt and hiding the shortfall
    /// text, then fills both texts in the current language. It reads GameDatas.unlockCost, so the
    /// tapped tile must set that first, which BuyBotLook.purchaseItem does.
    /// </summary>
    public void handleEnoughCoinText()
    {
        notenoughCoinText.gameObject.SetActive(false);
        coinRequiredText.gameObject.SetActive(true);
        // The language index is checked against each supported language in turn. Any index not
        // matched falls through to the English text in the final else.
        if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.FRENCH)
        {
            coinBalanceText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            coinRequiredText.text = "Vous avez besoin de " + GameDatas.unlockCost + " pièces pour acheter cet article.Aimeriez-vous l'acheter?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.ENGLIGH)
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            coinRequiredText.text = "You need " + GameDatas.unlockCost + " coins to buy this item. Would you like to buy it?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.GERMAN)
        {
            coinBalanceText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
            coinRequiredText.text = "Du brauchst " + GameDatas.unlockCost + " Münzen, um dieses Kleidungsstück zu kaufen. Möchtest du es kaufen?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.ITALIAN)
        {
            coinBalanceText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            coinRequiredText.text = "Hai bisogno di " + GameDatas.unlockCost + " monete per acquistare questo oggetto.Vuoi acquistarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.SPANISH)
        {
            coinBalanceText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            coinRequiredText.text = "Necesitas " + GameDatas.unlockCost + " cmonedas para comprar este objeto.¿Quieres comprarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.PORTUGESS)
        {
            coinBalanceText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            coinRequiredText.text = "Você precisa de " + GameDatas.unlockCost + " moedas para comprar este item.Você gostaria de comprá-lo?";
        }
        else
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            coinRequiredText.text = "You need " + GameDatas.unlockCost + " coins to buy this item. Would you like to buy it?";
        }
    }

    /// <summary>
    /// Puts the popup in its short-of-coins state, the mirror of handleEnoughCoinText. It shows
    /// notenoughCoinText, hides the cost prompt and writes the language's cost message into
    /// notenoughCoinText. The same precondition on GameDatas.unlockCost applies.
    /// </summary>
    public void handleNotEnoughCoinText()
    {
        notenoughCoinText.gameObject.SetActive(true);
        coinRequiredText.gameObject.SetActive(false);
        if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.FRENCH)
        {
            coinBalanceText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            notenoughCoinText.text = "Vous avez besoin de " + GameDatas.unlockCost + " pièces pour acheter cet article.Aimeriez-vous l'acheter?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.ENGLIGH)
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            notenoughCoinText.text = "You need " + GameDatas.unlockCost + " coins to buy this item. Would you like to buy it?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.GERMAN)
        {
            coinBalanceText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
            notenoughCoinText.text = "Du brauchst " + GameDatas.unlockCost + " Münzen, um dieses Kleidungsstück zu kaufen. Möchtest du es kaufen?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.ITALIAN)
        {
            coinBalanceText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            notenoughCoinText.text = "Hai bisogno di " + GameDatas.unlockCost + " monete per acquistare questo oggetto.Vuoi acquistarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.SPANISH)
        {
            coinBalanceText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            notenoughCoinText.text = "Necesitas " + GameDatas.unlockCost + " cmonedas para comprar este objeto.¿Quieres comprarlo?";
        }
        else if (RALVENIXGameConstants.currentLanguage == (int)LangIndex.PORTUGESS)
        {
            coinBalanceText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            notenoughCoinText.text = "Você precisa de " + GameDatas.unlockCost + " moedas para comprar este item.Você gostaria de comprá-lo?";
        }
        else
        {
            coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            notenoughCoinText.text = "You need " + GameDatas.unlockCost + " coins to buy this item. Would you like to buy it?";
        }
    }

    /// <summary>
    /// Closes the screen by unloading the additively loaded AssetPurchase scene.
    /// </summary>
    public void onCloseClick()
    {
        GameMethods.unloadAdditive("AssetPurchase");
    }


    /// <summary>
    /// Sends the player to the coin store from the popup. It logs the coin shortfall, the chapter,
    /// the level and the item, then loads the Store scene additively. As an example, a balance of
    /// 40 and a price of 100 logs a coin_difference of -60.
    /// </summary>
    public void openStore()
    {
        enoughCoinPopup.SetActive(false);
        GAHelper.LogFireBaseEvent("assets", "coin_difference", RALVENIXGameConstants.coinBalance - GameDatas.unlockCost);
        // The level is the event count plus one in online contests, and the contest ID plus one
        // otherwise. EventCount is parsed as an integer, so a non-numeric value throws here.
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", GameDatas.instance.contestId + 1);
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", GameDatas.currentItem);
        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        GAHelper.LogFireBaseEvent("assets", "buy_coins", 1);
        // The store source tag is recorded before the Store scene loads.
        RALVENIXGameConstants.storeAccessed = "se_asset_popup";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    //unlock specific item
    public void unlockSpecificItem()
    {
        // Performs the purchase of GameDatas.currentItem at GameDatas.unlockCost. It logs
        // analytics, marks the matching table row unlocked and stores it, charges the coins,
        // updates the counters and the unlocked-outfit list, rebuilds the grid and refreshes the
        // coin labels on any open screen.
        enoughCoinPopup.SetActive(false);
        // The first underscore segment of the ID picks the table. For example, "bottoms_03" gives
        // "bottoms", which selects the pants list.
        string[] temp = GameDatas.currentItem.Split('_');
        GAHelper.LogFireBaseEvent("assets", "buy_now", 1);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", GameDatas.instance.contestId + 1);
        }
        GAHelper.LogFireBaseEvent("assets", "coin_value", GameDatas.unlockCost);
        GAHelper.LogFireBaseEvent("assets", "asset_id", GameDatas.currentItem);
        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        // The coins count as bought when purchased coins cover at least 80% of the price. For
        // example, a price of 100 needs BoughtCoin of 80 or more.
        if (RALVENIXGameConstants.BoughtCoin >= (GameDatas.unlockCost * 0.8f))
        {
            GAHelper.LogFireBaseEvent("assets", "coin_source", "bought");
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "coin_source", "earned");
        }
        string category = temp[0].ToLower();
        // Each case scans its table for the first row whose scoreMap equals the item ID, sets
        // lockState to "unlocked", and stores the row through connection.Update. Alternate
        // spellings share a case: pant/bottoms, jewellery/jewelry, beach/swim. If the category is
        // unknown or no row matches, nothing is stored, but the coins are still charged below.
        switch (category)
        {
            case "dress":
                foreach (DressTable dresses in GameDatas.instance.dresses)
                {
                    if (dresses.scoreMap.Equals(GameDatas.currentItem))
                    {
                        dresses.lockState = "unlocked";
                        GameDatas.instance.connection.Update(dresses);
                        break;
                    }
                }
                break;
            case "top":
                foreach (TopTable tops in GameDatas.instance.tops)
                {
                    if (tops.scoreMap.Equals(GameDatas.currentItem))
                    {
                        tops.lockState = "unlocked";
                        GameDatas.instance.connection.Update(tops);
                        break;
                    }
                }
                break;
            case "pant":
            case "bottoms":
                foreach (PantTable pants in GameDatas.instance.pants)
                {
                    if (pants.scoreMap.Equals(GameDatas.currentItem))
                    {
                        pants.lockState = "unlocked";
                        GameDatas.instance.connection.Update(pants);
                        break;
                    }
                }
                break;
            case "shoes":
                foreach (ShoeTable shoes in GameDatas.instance.shoes)
                {
                    if (shoes.scoreMap.Equals(GameDatas.currentItem))
                    {
                        shoes.lockState = "unlocked";
                        GameDatas.instance.connection.Update(shoes);
                        break;
                    }
                }
                break;
            case "jewellery":
            case "jewelry":
                foreach (JewelleryTable jewellery in GameDatas.instance.jewelleries)
                {
                    if (jewellery.scoreMap.Equals(GameDatas.currentItem))
                    {
                        jewellery.lockState = "unlocked";
                        GameDatas.instance.connection.Update(jewellery);
                        break;
                    }
                }
                break;
            case "bag":
                foreach (BagTable bags in GameDatas.instance.bags)
                {
                    if (bags.scoreMap.Equals(GameDatas.currentItem))
                    {
                        bags.lockState = "unlocked";
                        GameDatas.instance.connection.Update(bags);
                        break;
                    }
                }
                break;
            case "accessory":
                foreach (AccTable acc in GameDatas.instance.accessories)
                {
                    if (acc.scoreMap.Equals(GameDatas.currentItem))
                    {
                        acc.lockState = "unlocked";
                        GameDatas.instance.connection.Update(acc);
                        break;
                    }
                }
                break;
            case "beach":
            case "swim":
                foreach (BeachTable beach in GameDatas.instance.beachwears)
                {
                    if (beach.scoreMap.Equals(GameDatas.currentItem))
                    {
                        beach.lockState = "unlocked";
                        GameDatas.instance.connection.Update(beach);
                        break;
                    }
                }
                break;
            case "prop":
                foreach (PropTable prop in GameDatas.instance.prop)
                {
                    if (prop.scoreMap.Equals(GameDatas.currentItem))
                    {
                        prop.lockState = "unlocked";
                        GameDatas.instance.connection.Update(prop);
                        break;
                    }
                }
                break;
            case "eyes":
                foreach (EyesTable eyes in GameDatas.instance.eyes)
                {
                    if (eyes.scoreMap.Equals(GameDatas.currentItem))
                    {
                        eyes.lockState = "unlocked";
                        GameDatas.instance.connection.Update(eyes);
                        break;
                    }
                }
                break;
            case "lips":
                foreach (LipsTable lips in GameDatas.instance.lips)
                {
                    if (lips.scoreMap.Equals(GameDatas.currentItem))
                    {
                        lips.lockState = "unlocked";
                        GameDatas.instance.connection.Update(lips);
                        break;
                    }
                }
                break;
        }
        GAHelper.spendVirtualCurrency(GameDatas.unlockCost, temp[0].ToLower());
        if (GameDatas.instance.onlineContest)
        {
            // Logs the purchase under an SE (online contest) or SD label with the level, and the
            // value "<itemID>_<cost>", for example "top_05_120".
            GAHelper.LogEvent("Buy asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), GameDatas.currentItem + "_" + GameDatas.unlockCost.ToString(), 1);
        }
        else
        {
            GAHelper.LogEvent("Buy asset", "SD:" + (GameDatas.instance.contestId + 1), GameDatas.currentItem + "_" + GameDatas.unlockCost.ToString(), 1);
        }
        // No balance check happens here. That check lives in BuyBotLook.purchaseItem, which shows
        // the buy button only when the price is no more than the balance.
        RALVENIXGameConstants.coinBalance -= GameDatas.unlockCost;
        RALVENIXGameConstants.totalCoinSpent += GameDatas.unlockCost;
        RALVENIXGameConstants.totalClosetValue += GameDatas.unlockCost;
        GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
        GAHelper.UserProperty("total_closet_value", RALVENIXGameConstants.totalClosetValue);
        // Each purchase lowers the locked count. When it reaches zero or below, the unlock-all
        // achievement is sent and unlockedAll is set.
        RALVENIXGameConstants.lockedItemCount--;
        RALVENIXGameConstants.ItemUnlockCounter++;
        GAHelper.UserProperty("unlock_asset", RALVENIXGameConstants.ItemUnlockCounter);
        if (RALVENIXGameConstants.lockedItemCount <= 0)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_UNLOCK_ALL_GARMENT);
            RALVENIXGameConstants.unlockedAll = true;
        }
        RALVENIXGameConstants.UpdateItemOnCloud(GameDatas.currentItem);
        // Appends the ID at position outfitUnlockCount of the shared array, then advances the
        // count. For example, a count of 3 writes slot 3 and becomes 4. The array is not enlarged,
        // so a count equal to its length throws.
        string[] tempArry = RALVENIXGameConstants.unlockedOutfits;
        tempArry[RALVENIXGameConstants.outfitUnlockCount] = GameDatas.currentItem;
        RALVENIXGameConstants.outfitUnlockCount++;
        RALVENIXGameConstants.unlockedOutfits = tempArry;
        // Every tile is rebuilt and re-initialised from current data after the purchase.
        displayAllItems();
        // The profile label updates whenever a profile page exists. Of the remaining three labels,
        // only the first screen found is updated: score, then events, then main menu.
        if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (OnlineEventsListsManager.instance != null)
        {
            OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }
    }

}
