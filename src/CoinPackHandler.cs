/*
 * Drives the store's coin-pack buttons. Each button fills its label and price from a table keyed
 * on its GameObject name, and a button can turn itself into a promoted special offer when a cached
 * upsell image is on disk. On tap it resolves a store product ID, sends analytics events and asks
 * UnityIAPManager to buy it. UpdateInventory then credits coins for valid purchases, logs purchase
 * analytics, removes ads and refreshes the coin labels on screen. The buttons share the static
 * instance and currentOffer and global counters in RALVENIXGameConstants. The special-offer path
 * needs initCoinPack to have run before buyProduct and UpdateInventory.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One component sits on each store button, each with its own productid, labels and instanceID.
/// Every one of them writes the statics in Start, so those statics reflect whichever button started
/// last.
/// </summary>
public class CoinPackHandler : MonoBehaviour
{

    /// <summary>
    /// coinPack shows the coin count with a comma inserted by initCoinPack. LocalizedCoinPackPrize
    /// shows the DynamicPrices text and is also the value logged as iap_price for purchases that
    /// are not the special offer.
    /// </summary>
    public Text coinPack, LocalizedCoinPackPrize;
    /// <summary>
    /// initCoinPack sets this to 1, 2, 3, 4, 5, 8 or 9 for the named buttons, and to 10 when the
    /// button becomes the special offer. buyProduct and the iap_price branches test for 10 to
    /// choose between the upsell data and purchaseIDs.
    /// </summary>
    public int productid;
    /// <summary>
    /// Shared by every button. Start overwrites it with
    /// RALVENIXGameConstants.PromoteUpsellCoinpack. It is the key into
    /// PromotionsManager.UpsellSequence and part of the cached image file name.
    /// </summary>
    public static int currentOffer = 1;
    /// <summary>
    /// initCoinPack considers turning a button into the special offer only when its instanceID is
    /// 1. Any other value keeps the plain coin-pack layout whatever the promotion state is.
    /// </summary>
    public int instanceID;
    /// <summary>
    /// Price text for the special offer. buyProduct fills it from GetPurchaseCost, and it is logged
    /// as iap_price when productid is 10. For regular packs it keeps whatever value it last had.
    /// </summary>
    public string currentOfferCost;
    /// <summary>
    /// Store product ID handed to UnityIAPManager.BuyProductID. buyProduct assigns it before the
    /// network check, so it holds the last attempted ID even when the tap was stopped by the check.
    /// </summary>
    public string currentOfferId;
    /// <summary>
    /// Receives the cached upsell texture in initCoinPack, is resized to the texture's native size
    /// and is activated in place of the coin art.
    /// </summary>
    public RawImage ingameOfferRawImage;
    public static int offerSearchCount;
    /// <summary>
    /// Logged as the source parameter of iap_get and iap_buy for coin packs. Start and initCoinPack
    /// both reset it to "ooc_ingame". The special-offer cases log that literal directly instead of
    /// reading this field.
    /// </summary>
    public string FireBaseSource = "ooc_ingame";
    /// <summary>
    /// Coin icon that initCoinPack deactivates when the button switches to the offer image.
    /// </summary>
    public GameObject coinImage;

    /// <summary>
    /// Refers to the most recently started CoinPackHandler rather than to any particular button,
    /// because Start on every instance assigns it.
    /// </summary>
    public static CoinPackHandler instance;
    /// <summary>
    /// Unity runs this once per component, the first time it is enabled. A call to initCoinPack
    /// made before this runs still uses the previous currentOffer, so the upsell key and the image
    /// file name would follow that older value.
    /// </summary>
    void Start()
    {
        instance = this;
        // Every button writes the same value here, so all buttons agree on which upsell entry is
        // current once they have started.
        currentOffer = RALVENIXGameConstants.PromoteUpsellCoinpack;
        // Gives the analytics source its default before any tap. initCoinPack repeats the reset on
        // each refresh.
        FireBaseSource = "ooc_ingame";
    }
    /// <summary>
    /// Fills in the label and price for this button. The switch keys on the exact GameObject name,
    /// so renaming a button in the scene leaves productid and both texts as they were set in the
    /// Inspector. productid is the index used for RALVENIXGameConstants.purchaseIDs and
    /// DynamicPrices.
    /// </summary>
    public void initCoinPack()
    {
        // Discards any value assigned to FireBaseSource since Start, so the next purchase log for
        // this button reports "ooc_ingame".
        FireBaseSource = "ooc_ingame";
        switch (this.gameObject.name)
        {
            // store_buyall and store_valuepack show CoinPack_6 and CoinPack_7 but use product
            // indexes 8 and 9, so the pack number and the product index differ for these two. In
            // every case the DynamicPrices index matches the productid set just before it.
            case "store_buyall":
                productid = 8;
                coinPack.text = (RALVENIXGameConstants.CoinPack_6).ToString();
                // Insert(3, ",") puts the comma after the third character, which suits six-digit
                // counts: for example 100000 becomes "100,000". A count with fewer than three
                // digits makes Insert throw ArgumentOutOfRangeException. A seven-digit count such
                // as 1000000 gives "100,0000".
                coinPack.text = coinPack.text.Insert(3, ",");
                // The entry is turned into text with ToString and shown unchanged. The same label
                // text is what buyProduct and UpdateInventory later log as iap_price for this
                // button.
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[8]).ToString();
                break;
            case "store_valuepack":
                productid = 9;
                coinPack.text = (RALVENIXGameConstants.CoinPack_7).ToString();
                coinPack.text = coinPack.text.Insert(3, ",");
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[9]).ToString();
                break;
            case "store_supersale":
                productid = 5;
                coinPack.text = (RALVENIXGameConstants.CoinPack_5).ToString();
                // Index 2 suits five-digit counts, for example 25000 becomes "25,000". Fewer than
                // two digits would make Insert throw.
                coinPack.text = coinPack.text.Insert(2, ",");
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[5]).ToString();
                break;
            case "store_hotdeal":
                productid = 4;
                coinPack.text = (RALVENIXGameConstants.CoinPack_4).ToString();
                // Same layout as the super sale case, with a comma after the second digit, for
                // example 12000 gives "12,000".
                coinPack.text = coinPack.text.Insert(2, ",");
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[4]).ToString();
                break;
            case "store_steal":
                productid = 3;
                coinPack.text = (RALVENIXGameConstants.CoinPack_3).ToString();
                coinPack.text = coinPack.text.Insert(2, ",");
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[3]).ToString();
                break;
            case "store_bargain":
                productid = 2;
                coinPack.text = (RALVENIXGameConstants.CoinPack_2).ToString();
                // Index 1 suits four-digit counts, for example 1500 becomes "1,500". A three-digit
                // count such as 150 gives "1,50", and an empty string would throw.
                coinPack.text = coinPack.text.Insert(1, ",");
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[2]).ToString();
                break;
            case "store_budget":
                productid = 1;
                coinPack.text = (RALVENIXGameConstants.CoinPack_1).ToString();
                coinPack.text = coinPack.text.Insert(1, ",");
                LocalizedCoinPackPrize.text = (RALVENIXGameConstants.DynamicPrices[1]).ToString();
                break;
        }

        // The switch above has already given the button a normal coin-pack layout. That layout
        // stays in place whenever any of the following checks fails, so a failed promotion never
        // leaves the button blank.
        if (instanceID == 1)
        {
            // The network check runs before the cached file is touched; if it returns false the
            // button stays a coin pack. The first argument passed here is false, whereas
            // buyProduct passes true.
            if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
            {
                // All three conditions must hold: FirebaseShowUpsellInStore equals 1, runningOffer
                // is positive and PromoCaching.upsellLoaded is set. If any one of them is missing,
                // the regular pack stays.
                if (PromotionsManager.FirebaseShowUpsellInStore == 1 && PromotionsManager.runningOffer > 0 && PromoCaching.upsellLoaded)
                {
                    // The path is the persistent data folder plus currentOffer; offer 3, for
                    // example, reads upsellIngameofferbuttonImg_3.upsell. handleIAPPrize,
                    // GetPurchaseCost and buyProduct key UpsellSequence on the same currentOffer,
                    // which keeps the image and the product paired.
                    string filepath = Application.persistentDataPath + "/upsellIngameofferbuttonImg_" + (currentOffer) + ".upsell";
                    // A missing file is not treated as an error; the button simply keeps its
                    // coin-pack layout.
                    if (System.IO.File.Exists(filepath))
                    {
                        // The whole file is read synchronously each time initCoinPack runs on this
                        // button. An IO exception here propagates out of initCoinPack after the
                        // coin-pack texts have already been set.
                        byte[] bytes = System.IO.File.ReadAllBytes(filepath);
                        // Starts as a 1x1 RGBA32 texture without mipmaps. LoadImage replaces its
                        // size and pixels with those decoded from the PNG or JPG bytes.
                        Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);                        
                        texture.LoadImage(bytes);
                        // The width test is the only success check on the decoded image. A texture
                        // 8 pixels wide or narrower, including the untouched 1x1 start size, is
                        // not shown and the button stays a coin pack.
                        if (texture.width > 8)
                        {
                            ingameOfferRawImage.texture = texture;
                            // SetNativeSize sizes the RawImage to the texture's pixel dimensions,
                            // so the cached image dictates the button's on-screen size.
                            ingameOfferRawImage.SetNativeSize();
                            ingameOfferRawImage.gameObject.SetActive(true);
                            // From this point the button is the special offer. productid 10 makes
                            // buyProduct take its product ID from UpsellSequence and its price
                            // from GetPurchaseCost instead of purchaseIDs.
                            productid = 10;
                            // Both labels are emptied and the coin icon hidden so that only the
                            // offer image is visible.
                            coinPack.text = string.Empty;
                            LocalizedCoinPackPrize.text = string.Empty;
                            coinImage.SetActive(false);
                            // Stores the offer's coin reward in the global Special_Pack.
                            // UpdateInventory credits exactly this value when an offers product
                            // completes, so the reward is fixed when the button is built, not when
                            // the purchase finishes.
                            RALVENIXGameConstants.Special_Pack = handleIAPPrize();
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Maps the promoted_iap_id of the current upsell entry to a coin count, with both product-ID
    /// prefixes mapped to the same CoinPack constant. An entry ending in coinpack4, for example,
    /// returns CoinPack_4. An ID that matches no case, such as an offers ID, returns the existing
    /// Special_Pack, so initCoinPack's assignment then leaves it unchanged.
    /// </summary>
    public int handleIAPPrize()
    {
        // The default is the current Special_Pack, so when no case matches this method has no
        // effect on the value that initCoinPack writes back.
        var coinReward = RALVENIXGameConstants.Special_Pack;
        // The lookup key is the decimal text of currentOffer (2 looks up "2"), and the
        // promoted_iap_id field is cast to string before matching.
        switch ((string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"])
        {
            case "com.ralnovan.fashiondiva.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                coinReward = RALVENIXGameConstants.CoinPack_1;
                break;
            case "com.ralnovan.fashiondiva.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                coinReward = RALVENIXGameConstants.CoinPack_2;
                break;
            case "com.ralnovan.fashiondiva.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                coinReward = RALVENIXGameConstants.CoinPack_3;
                break;
            case "com.ralnovan.fashiondiva.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                coinReward = RALVENIXGameConstants.CoinPack_4;
                break;
            case "com.ralnovan.fashiondiva.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                coinReward = RALVENIXGameConstants.CoinPack_5;
                break;
            case "com.ralnovan.fashiondiva.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                coinReward = RALVENIXGameConstants.CoinPack_6;
                break;
            case "com.ralnovan.fashiondiva.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                coinReward = RALVENIXGameConstants.CoinPack_7;
                break;
        }
        // The result is a count of coins only. The caller decides where it is stored, and
        // initCoinPack stores it in Special_Pack.
        return coinReward;
    }
    /// <summary>
    /// Returns the special offer's price text, held in the variable coinReward. The entry's
    /// promoted_iap_id selects DynamicPrices 10 to 15 for offers1 to offers6, and any other ID
    /// falls back to DynamicPrices[10]. An entry with an offers3 ID, for example, returns
    /// DynamicPrices[12] as text.
    /// </summary>
    public string GetPurchaseCost()
    {

        // The fallback is the first offer's price, so an unknown or coin-pack ID in the upsell
        // entry still produces a price string rather than an empty one.
        var coinReward = (RALVENIXGameConstants.DynamicPrices[10]).ToString();
        switch ((string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"])
        {
            // For the first offer one prefix uses offers1 and the other uses plain offers. Both
            // map to index 10, the same as the default.
            case "com.ralnovan.fashiondiva.offers1":
            case "com.ralnovan.fdus.offers":
                coinReward = (RALVENIXGameConstants.DynamicPrices[10]).ToString();
                break;
            case "com.ralnovan.fashiondiva.offers2":
            case "com.ralnovan.fdus.offers2":
                coinReward = (RALVENIXGameConstants.DynamicPrices[11]).ToString();
                break;
            case "com.ralnovan.fashiondiva.offers3":
            case "com.ralnovan.fdus.offers3":
                coinReward = (RALVENIXGameConstants.DynamicPrices[12]).ToString();
                break;
            case "com.ralnovan.fashiondiva.offers4":
            case "com.ralnovan.fdus.offers4":
                coinReward = (RALVENIXGameConstants.DynamicPrices[13]).ToString();
                break;
            case "com.ralnovan.fashiondiva.offers5":
            case "com.ralnovan.fdus.offers5":
                coinReward = (RALVENIXGameConstants.DynamicPrices[14]).ToString();
                break;
            case "com.ralnovan.fashiondiva.offers6":
            case "com.ralnovan.fdus.offers6":
                coinReward = (RALVENIXGameConstants.DynamicPrices[15]).ToString();
                break;
        }
        // The string is assigned to currentOfferCost by buyProduct and logged as iap_price in the
        // iap_get logging branch for productid 10.
        return coinReward;

    }

    /// <summary>
    /// Tap handler. It resolves currentOfferId and, when the network check passes, logs analytics
    /// for the matching product and then calls BuyProductID. The purchase request is sent for any
    /// resolved ID, including one that matches no case, because the switch only decides what gets
    /// logged. No coins are granted here.
    /// </summary>
    public void buyProduct()
    {
        Debug.Log("FIREBASE::::::::::::::::::"+FireBaseSource);
        // initCoinPack sets productid to 10 in its special-offer branch. This path therefore
        // expects UpsellSequence to hold an entry for the current currentOffer.
        if (productid == 10)
        {
            // For the special offer, the product ID is read from the entry's promoted_iap_cost
            // field and the price from GetPurchaseCost. Both use the same currentOffer key as the
            // cached image.
            currentOfferId = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"];
            currentOfferCost = GetPurchaseCost();
        }
        else
        {
            // Regular packs look up their ID by index; productid 3, for example, sends
            // purchaseIDs[3]. productid must be a valid index into that array.
            currentOfferId = RALVENIXGameConstants.purchaseIDs[productid];
        }

        Debug.Log("BUY ITEM::::" + currentOfferId+"    "+ RALVENIXGameConstants.purchaseIDs[productid]+"    "+ (currentOffer));
        // When this check fails, nothing is logged and no purchase starts, although currentOfferId
        // and possibly currentOfferCost have already been updated above.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            // Each case sends GAHelper events and, for coin packs and offers, a series of iap_get
            // parameters. An ID that matches no case skips all of them but is still passed to
            // BuyProductID below.
            switch (currentOfferId)
            {

                // The unlock-all case logs tap and asset events only. Unlike the coin-pack cases,
                // it sends no iap_get parameters and does not set IAP_clicked.
                case "com.ralnovan.fashiondiva.unlockall":
   GAHelper.LogEvent("Get IAP Unlock All Outfits", "Tap");
                    GAHelper.LogRichEvent("Get IAP Unlock All Outfits");
                    // The per-item label is used when an in-game screen exists and has a current
                    // item; otherwise the third argument is "NONE". An item "dress12" with
                    // unlockCoin 50, for example, gives "dress12_50".
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        // Event contests report "SE:" plus EventCount+1, and diary contests report
                        // "SD:" plus contestId+1. EventCount "4" logs "SE:5". EventCount goes
                        // through int.Parse, so a non-numeric value throws FormatException and
                        // leaves buyProduct before BuyProductID is reached.
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP asset", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP asset", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP asset", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP asset", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }
                    break;
                case "com.ralnovan.fduds.removeads":
                case "com.ralnovan.fd.removeads":
                    GAHelper.LogRichEvent("Get IAP Ad-Free Game Play");
                    // IAP_clicked is written to PlayerPrefs as 1 when the button is tapped, before
                    // the purchase result is known. It stays set even if the purchase is
                    // cancelled.
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    // Here only the existence of InGameScript.instance is checked, not
                    // currentItem. With an empty item the label is "_" followed by unlockCoin, for
                    // example "_50".
                    if (InGameScript.instance != null)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }
                    break;
                case "com.ralnovan.fdus.coinpack1":
                case "com.ralnovan.fashiondiva.coinpack1":
                    // The coin-pack cases share one sequence: a rich event, a tap event with the
                    // contest label, then the iap_get parameters. Only the display name, the
                    // iap_name value and the position constant differ.
                    GAHelper.LogRichEvent("Get IAP Budget");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Budget", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Budget", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Budget", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Budget", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    // iap_get is sent as separate LogFireBaseEvent calls, one per parameter, all
                    // under the same event name. Each call passes a single name and value pair.
                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "budget");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    // days_since_install comes from DateMaster.instance.returnDays() converted to
                    // a string. session and gameplays pass their RALVENIXGameConstants values
                    // unconverted.
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        // Level uses the same numbering as the "SE:"/"SD:" labels above:
                        // EventCount "4" gives 5, and contestId 2 gives 3.
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    // With productid 10 the offer price from GetPurchaseCost is logged; other
                    // buttons log their visible price label. buyProduct runs on the tapped button,
                    // so the price logged belongs to that button.
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    // FireBaseSource is this button's field, normally "ooc_ingame" after Start or
                    // initCoinPack have run.
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    // The position value is read from a per-pack constant in
                    // RALVENIXGameConstants; each pack case logs its own.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_budgetPosition);
                    break;
                // Same sequence as the budget pack, with "Bargain"/"bargain" names and the bargain
                // position constant.
                case "com.ralnovan.fdus.coinpack2":
                case "com.ralnovan.fashiondiva.coinpack2":
                    GAHelper.LogRichEvent("Get IAP Bargain");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Bargain", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Bargain", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Bargain", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Bargain", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "bargain");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_bargainPosition);
                    break;
                // Same sequence with "Steal"/"steal" names and store_stealPosition.
                case "com.ralnovan.fdus.coinpack3":
                case "com.ralnovan.fashiondiva.coinpack3":
                    GAHelper.LogRichEvent("Get IAP Steal");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Steal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Steal", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Steal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Steal", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "steal");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_stealPosition);
                    break;
                // Same sequence with "Hot Deal"/"hot_deal" names and store_hotdealPosition.
                case "com.ralnovan.fdus.coinpack4":
                case "com.ralnovan.fashiondiva.coinpack4":
                    GAHelper.LogRichEvent("Get IAP Hot Deal");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Hot Deal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Hot Deal", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Hot Deal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Hot Deal", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "hot_deal");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_hotdealPosition);
                    break;
                // Same sequence with "Super Sale"/"super_sale" names and store_supersalePosition.
                case "com.ralnovan.fdus.coinpack5":
                case "com.ralnovan.fashiondiva.coinpack5":
                    GAHelper.LogRichEvent("Get IAP Super Sale");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Super Sale", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Super Sale", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Super Sale", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Super Sale", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "super_sale");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_supersalePosition);
                    break;
                // Same sequence with "Buys Everything"/"buys_everything" names and
                // store_buyallPosition, matching the store_buyall button that shows CoinPack_6.
                case "com.ralnovan.fdus.coinpack6":
                case "com.ralnovan.fashiondiva.coinpack6":
                    GAHelper.LogRichEvent("Get IAP Buys Everything!");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Buys Everything", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Buys Everything", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Buys Everything", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Buys Everything", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "buys_everything");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_buyallPosition);
                    break;
                // Same sequence with "Value Pack"/"value_pack" names and store_valuepackPosition,
                // matching the store_valuepack button that shows CoinPack_7.
                case "com.ralnovan.fdus.coinpack7":
                case "com.ralnovan.fashiondiva.coinpack7":
                    GAHelper.LogRichEvent("Get IAP Value Pack");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "value_pack");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource);
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_valuepackPosition);
                    break;
                // All twelve offers IDs share one case. The particular offer is not named in the
                // logs beyond its iap_price, and source and position_no are fixed to "ooc_ingame"
                // and 1 instead of FireBaseSource and a per-pack constant.
                case "com.ralnovan.fdus.offers":
                case "com.ralnovan.fashiondiva.offers1":
                case "com.ralnovan.fdus.offers2":
                case "com.ralnovan.fashiondiva.offers2":
                case "com.ralnovan.fdus.offers3":
                case "com.ralnovan.fashiondiva.offers3":
                case "com.ralnovan.fdus.offers4":
                case "com.ralnovan.fashiondiva.offers4":
                case "com.ralnovan.fdus.offers5":
                case "com.ralnovan.fashiondiva.offers5":
                case "com.ralnovan.fdus.offers6":
                case "com.ralnovan.fashiondiva.offers6":
                    GAHelper.LogRichEvent("Get Special Offer");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                    {

                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                        }

                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                        }
                        else
                        {
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                        }

                    }
                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", "special_offer");
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString());
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary");
                        GAHelper.LogFireBaseEvent("iap_get", "Level", GameDatas.instance.contestId + 1);
                    }
                    // On the special-offer button productid is 10, so iap_price is the
                    // currentOfferCost assigned at the start of this same call.
                    if (productid == 10)
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (currentOfferCost).ToString());
                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("iap_get", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                    }
                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount);
                    GAHelper.LogFireBaseEvent("iap_get", "source", "ooc_ingame");
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", 1);
                    break;
            }


            // Hands the ID to UnityIAPManager, and no result comes back here. Coins are credited
            // in UpdateInventory, which receives the purchased ID and a validity flag.
            UnityIAPManager.instance.BuyProductID(currentOfferId);


        }
    }

    /// <summary>
    /// Applies a finished purchase. For coin-pack and offers IDs it logs Buy events, adds coins
    /// only when isValid, logs total_coins_earned and iap_buy parameters, and increments BUYCOUNTER
    /// whether or not the purchase is valid. Valid purchases also remove ads. Any other ID,
    /// including unlock-all and remove-ads, skips the switch and only refreshes coin labels. The
    /// logged price and source come from the instance this is called on.
    /// </summary>
    public void UpdateInventory(string purchasedItem, bool isValid)
    {
        // Sent on every call, before the switch, whether or not the purchased ID matches a case.
        GAHelper.LogEvent("Buy In-App Purchase", "Tap");
        Debug.Log("Purchase Succeed : " + purchasedItem + "  currentOfferId:" + currentOfferId);
        switch (purchasedItem)
        {
            case "com.ralnovan.fdus.coinpack1":
            case "com.ralnovan.fashiondiva.coinpack1":
                // The Buy events repeat the tap-time labelling in buyProduct, with the same
                // "SE:"/"SD:" and item rules, so tap and buy counts can be compared per contest.
                GAHelper.LogRichEvent("Buy IAP Budget");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Budget", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Budget", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Budget", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Budget", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                // Gameplays, Install Day and Source go out as separate LogEvent calls. Source here
                // uses RALVENIXGameConstants.storeAccessed, while the Firebase source below uses
                // this object's FireBaseSource.
                GAHelper.LogEvent("Buy IAP Budget", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Budget", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Budget", "Source", RALVENIXGameConstants.storeAccessed, 1);
                // Coins are credited only for a valid purchase. A balance of 200 with a CoinPack_1
                // of 1000, for example, becomes 1200, and BoughtCoin grows by the same 1000. An
                // invalid purchase leaves both unchanged, but all the analytics below still run.
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_1;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_1;
                }

                // total_coins_earned reports the full pack size whether or not isValid.
                // total_coins_balance reports the balance after any credit made above.
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_1);                
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_1);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "budget");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                // verified is 1 or 0 according to isValid, which lets invalid purchases be
                // separated in the iap_buy data.
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                // The iap_price logged here is this object's label text; for coin packs this is
                // the DynamicPrices text that initCoinPack set.
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                // BUYCOUNTER increases on every matched purchase, valid or not. The new value is
                // logged as iap_count and as the bought_iap user property, so a count of 2 becomes
                // 3 and 3 is reported.
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                // For the first two packs, ads are removed inline after the counters, by setting
                // removeAds and destroying the banner and exit-ad placements, and GracePlay is
                // left as it was. Packs 3 to 7 and the offers use MangeRemoveAds instead, which
                // also sets GracePlay.
                if (isValid)
                {
                    RALVENIXGameConstants.removeAds = true;
                    // DeviceSize.isPhone chooses the phone or tablet placement ID for each of the
                    // two DestroyBanner calls.
                    MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
                    MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
                }
                break;
            // Same flow as the budget pack, with CoinPack_2 and "Bargain"/"bargain" names,
            // including the inline ad removal at the end.
            case "com.ralnovan.fdus.coinpack2":
            case "com.ralnovan.fashiondiva.coinpack2":
                GAHelper.LogRichEvent("Buy IAP Bargain");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Bargain", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Bargain", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Bargain", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Bargain", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Bargain", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Bargain", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Bargain", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_2;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_2;
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_2);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_2);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "bargain");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                if (isValid)
                {
                    RALVENIXGameConstants.removeAds = true;
                    MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
                    MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
                }
                break;
            case "com.ralnovan.fdus.coinpack3":
            case "com.ralnovan.fashiondiva.coinpack3":
                GAHelper.LogRichEvent("Buy IAP Steal");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Steal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Steal", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Steal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Steal", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Steal", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Steal", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Steal", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_3;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_3;
                    // From this pack on, ads are removed right after the coin credit and before
                    // the analytics, through MangeRemoveAds, which also sets GracePlay.
                    MangeRemoveAds();
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_3);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_3);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "steal");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Same flow as the steal pack, with CoinPack_4 and "Hot Deal"/"hot_deal" names.
            case "com.ralnovan.fdus.coinpack4":
            case "com.ralnovan.fashiondiva.coinpack4":
                GAHelper.LogRichEvent("Buy IAP Hot Deal");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Hot Deal", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Hot Deal", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Hot Deal", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Hot Deal", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_4;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_4;
                    MangeRemoveAds();
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_4);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_4);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "hot_deal");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Same flow, with CoinPack_5 and "Super Sale"/"super_sale" names.
            case "com.ralnovan.fdus.coinpack5":
            case "com.ralnovan.fashiondiva.coinpack5":
                GAHelper.LogRichEvent("Buy IAP Super Sale");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Super Sale", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Super Sale", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Super Sale", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Super Sale", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Super Sale", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Super Sale", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Super Sale", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_5;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_5;
                    MangeRemoveAds();
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_5);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_5);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "super_sale");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Same flow, with CoinPack_6 and "Buys Everything"/"buys_everything" names.
            case "com.ralnovan.fdus.coinpack6":
            case "com.ralnovan.fashiondiva.coinpack6":
                GAHelper.LogRichEvent("Buy IAP Buys Everything");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Buys Everything", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Buys Everything", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Buys Everything", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Buys Everything", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_6;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_6;
                    MangeRemoveAds();
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_6);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_6);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "buys_everything");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Same flow, with CoinPack_7 and "Value Pack"/"value_pack" names.
            case "com.ralnovan.fdus.coinpack7":
            case "com.ralnovan.fashiondiva.coinpack7":
                GAHelper.LogRichEvent("Buy IAP Value Pack");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.CoinPack_7;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.CoinPack_7;
                    MangeRemoveAds();
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_7);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_7);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "value_pack");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource);
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
            // Every offers ID credits Special_Pack, the value handleIAPPrize stored when
            // initCoinPack converted a button. If that conversion never ran, Special_Pack holds
            // whatever value it had before, and that is what gets credited and logged.
            case "com.ralnovan.fdus.offers":
            case "com.ralnovan.fashiondiva.offers1":
            case "com.ralnovan.fdus.offers2":
            case "com.ralnovan.fashiondiva.offers2":
            case "com.ralnovan.fdus.offers3":
            case "com.ralnovan.fashiondiva.offers3":
            case "com.ralnovan.fdus.offers4":
            case "com.ralnovan.fashiondiva.offers4":
            case "com.ralnovan.fdus.offers5":
            case "com.ralnovan.fashiondiva.offers5":
            case "com.ralnovan.fdus.offers6":
            case "com.ralnovan.fashiondiva.offers6":
                GAHelper.LogRichEvent("Buy IAP Value Pack");
                if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
                {

                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1);
                    }

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + ((int.Parse(GameDatas.instance.EventCount) + 1)), "NONE", 1);
                    }
                    else
                    {
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + ((GameDatas.instance.contestId + 1)), "NONE", 1);
                    }

                }
                GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", (RALVENIXGameConstants.GamePlayCount).ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1);
                if (isValid)
                {
                    // A Special_Pack of 5000 and a balance of 300, for example, give 5300, and
                    // BoughtCoin grows by 5000.
                    RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.Special_Pack;
                    RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.Special_Pack;
                    MangeRemoveAds();
                }

                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack);
                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "special_offer");
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString());
                if (isValid)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0);
                }
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("iap_buy", "Level", GameDatas.instance.contestId + 1);
                }
                GAHelper.LogFireBaseEvent("iap_buy", "iap_price", (LocalizedCoinPackPrize.text).ToString());
                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount);
                // The source is the literal "ooc_ingame" for offers, matching the iap_get logging
                // in buyProduct.
                GAHelper.LogFireBaseEvent("iap_buy", "source", "ooc_ingame");
                RALVENIXGameConstants.BUYCOUNTER++;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
                break;
        }

        // Only the first existing screen among InGameScript, ScoreHandlerScript and ProfilePage
        // has its coin label updated; when InGameScript exists, the other two are skipped. These
        // labels refresh even when no case matched or isValid was false.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = "" + RALVENIXGameConstants.coinBalance;
            // handleLockPanel is called after coinBalance and the label are updated, so it runs
            // against the new balance.
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = "" + RALVENIXGameConstants.coinBalance;
        }else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = "" + RALVENIXGameConstants.coinBalance;
        }

        // The main menu and online events labels are updated independently of the chain above.
        // Each chained assignment gives two labels the same balance text.
        if (MainMenuScript.instance != null)
            MainMenuScript.instance.totalCoinMainMenu.text = MainMenuScript.instance.totalCoinsEvents.text = "" + RALVENIXGameConstants.coinBalance;

        if (OnlineEventsListsManager.instance != null)
            OnlineEventsListsManager.instance.totalCoinsEvents.text = OnlineEventsListsManager.instance.totalCoinsVoteWin.text = "" + RALVENIXGameConstants.coinBalance;
    }
    /// <summary>
    /// Sets removeAds, sets GracePlay to 1000 and destroys the banner and exit-ad placements for
    /// the current device type. UpdateInventory calls it for valid purchases of packs 3 to 7 and of
    /// the offers.
    /// </summary>
    public void MangeRemoveAds()
    {
              RALVENIXGameConstants.removeAds = true;
        RALVENIXGameConstants.GracePlay = 1000;
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
    }
}
