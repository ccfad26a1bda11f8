/*
 * Tests drive the store screens end to end against a fake billing service and server. Each test
 * first seeds the promotion data with RemoteOffers and loads game data with Host.Datas, then
 * builds the screen's components and steps the engine so Awake and Start run. Before every buy
 * call it approves the next purchase, then checks the coin balance, the ad removal flag, the grace
 * plays and any text the screen refreshed. CacheOffers waits until the offer images are on disk,
 * for screens that draw those images rather than download them.
 */
using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The store, the promotions and the purchases: billing answers unpaid unless the test approves the
// next purchase; coins, ad removal and grace plays land in PlayerPrefs, bought items in
// persistentDataPath/starFD.db.
public class StoreTests : GameTest
{
    // What Remote Config delivers: one special offer (pack 6's coins at the offers1 price) running for
    // an hour, its images on the server stand-in; a promotion of pack 3, then an "also play" ad.
    static void RemoteOffers()
    {
        string img = Host.baseUrl + "/images/promo_1.png", offer = Host.baseUrl + "/images/offer_1.png";
        // The offer ends one hour after the current local time, so after a few engine steps every
        // countdown asserted below reads "00:59:" followed by the seconds.
        PromotionsManager.UpsellIAPData = "{\"1\": {\"promoted_iap\": \"store_buyall\", \"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack6\", \"promoted_iap_cost\": \"com.ralnovan.fashiondiva.offers1\", \"offer_end_time\": \""
            + DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") + "\", \"creative_url\": \"" + offer + "\", \"offer_button_url\": \"" + offer + "\", \"ingame_offer_button_url\": \"" + offer + "\"}}";
        // UpsellSequence is parsed from the same string, so the raw and parsed forms of the offer
        // agree.
        PromotionsManager.UpsellSequence = JSON.Parse(PromotionsManager.UpsellIAPData);
        PromotionsManager.PromotionSequenceData = "{\"1\": {\"promotion_type\": \"IAP\", \"creative_url\": \"" + img + "\", \"promoted_iap\": \"store_steal\", \"promoted_iap_id\": \"com.ralnovan.fashiondiva.coinpack3\"},"
            + " \"2\": {\"promotion_type\": \"AlsoPlay\", \"creative_url\": \"" + img + "\", \"promotion_url\": \"http://store.example/apps/details?id=also\"}}";
        // Both switches are set to 1, and the tests expect the special offer to show while they
        // are set.
        PromotionsManager.FirebaseShowUpsellInStore = 1;
        RALVENIXGameConstants.PromoteUpsellCoinpack = 1;
    }

    // PromoCaching, as the Preloader starts it, caches the offers' images from the server stand-in.
    static void CacheOffers()
    {
        new GameObject("PromoCaching").AddComponent<PromoCaching>();
        string dir = Application.persistentDataPath;
        // StepUntil keeps stepping the engine until the check holds. These two files are the
        // second promotion's image and the offer's in-game button image, so both sequences have
        // been cached. The assertion fails if StepUntil gives up first.
        Assert.True(StepUntil(() => File.Exists(dir + "/promoImg_2.promo") && File.Exists(dir + "/upsellIngameofferbuttonImg_1.upsell")));
    }

    [Fact]
    public void StoreCreditsPacksOfferAndRemoveAdsOnlyWhenPaid()
    {
        RemoteOffers();
        Host.Datas();
        var store = Build<Store>();
        // Nine slot positions run downward in steps of 100 from 0. The no-ads text array is empty,
        // so there are no texts to update.
        var shuffle = Build<StoreShuffle>(s => { s.allSlotPositions = Enumerable.Range(0, 9).Select(i => new Vector2(0, -100 * i)).ToArray(); s.noAdsTextArray = new Text[0]; });
        Engine.Steps(2);
        Assert.True(shuffle.special_offer.gameObject.activeSelf);
        Assert.Equal(-550f, shuffle.slot_budget.anchoredPosition.y);
        Assert.StartsWith("00:59:", store.timerText.text);
        int coins = RALVENIXGameConstants.coinBalance;

        // Without an approval, billing answers unpaid, so ads are not removed.
        store.BuyNoAds();
        Assert.False(RALVENIXGameConstants.removeAds);

        UnityPurchasing.ApproveNextPurchase();
        // Product 1 credits CoinPack_1. A paid coin pack also removes ads and sets grace plays to
        // 10.
        store.buyProduct(1);
        Assert.Equal(coins += RALVENIXGameConstants.CoinPack_1, RALVENIXGameConstants.coinBalance);
        Assert.True(RALVENIXGameConstants.removeAds);
        Assert.Equal(10, RALVENIXGameConstants.GracePlay);

        UnityPurchasing.ApproveNextPurchase();
        // The no-ads product adds no coins and raises grace plays to 1000.
        store.BuyNoAds();
        Assert.Equal(coins, RALVENIXGameConstants.coinBalance);
        Assert.Equal(1000, RALVENIXGameConstants.GracePlay);
        Assert.Equal("Purchased", store.LocalizedPrizeRemoveAd.text);

        UnityPurchasing.ApproveNextPurchase();
        // Product 10 is the special offer, so it credits pack 6's coins.
        store.buyProduct(10);
        Assert.Equal(coins += RALVENIXGameConstants.CoinPack_6, RALVENIXGameConstants.coinBalance);
        // BoughtCoin counts only purchased coins: the two packs, with nothing from the no-ads
        // product.
        Assert.Equal(RALVENIXGameConstants.CoinPack_1 + RALVENIXGameConstants.CoinPack_6, RALVENIXGameConstants.BoughtCoin);
        Assert.Equal(coins.ToString(), store.coinText.text);
        NoExceptions();
    }

    [Fact]
    public void LevelSellsTheCoinPackTappedWhenCoinsRunShort()
    {
        RemoteOffers();
        var data = Host.Datas();
        CacheOffers();
        var tab = new GameObject("Tops");
        tab.AddComponent<Button>();
        // The selected side canvas is a "Tops" tab object that carries a Button.
        data.sideCanvasSelected = tab.AddComponent<CanvasOptions>();
        var pack = Build<CoinPackHandler>();
        var coinStore = Build<IngameCoinStore>(s => s.coinPackPrefab = pack.gameObject);
        Engine.Step();
        int coins = RALVENIXGameConstants.coinBalance;

        coinStore.displayCoinPack();
        Engine.Step();
        var packs = coinStore.ingameStorePatch.GetComponentsInChildren<CoinPackHandler>();
        // Three packs are built. The first is the special offer and has no coin label, because it
        // shows the cached offer image (checked on the next line). The others read 3,000 and
        // 10,000.
        Assert.Equal(new[] { "", "3,000", "10,000" }, packs.Select(p => p.coinPack.text));
        Assert.True(packs[0].ingameOfferRawImage.gameObject.activeSelf);
        UnityPurchasing.ApproveNextPurchase();
        // The pack at index 1 credits CoinPack_2, and as in the store a paid pack removes ads and
        // sets 10 grace plays.
        packs[1].buyProduct();
        Assert.Equal(coins += RALVENIXGameConstants.CoinPack_2, RALVENIXGameConstants.coinBalance);
        Assert.True(RALVENIXGameConstants.removeAds);
        Assert.Equal(10, RALVENIXGameConstants.GracePlay);

        UnityPurchasing.ApproveNextPurchase();
        // The offer pack credits pack 6's coins and raises grace plays to 1000, as the offer does
        // in the store.
        packs[0].buyProduct();
        Assert.Equal(coins + RALVENIXGameConstants.CoinPack_6, RALVENIXGameConstants.coinBalance);
        Assert.Equal(1000, RALVENIXGameConstants.GracePlay);
        NoExceptions();
    }

    [Fact]
    public void EndScreenOfferCreditsThePromotedPack()
    {
        RemoteOffers();
        Host.Datas();
        // The end screen's Awake only: its Start is not on this path.
        var score = Build<ScoreHandlerScript>(s => s.enabled = false);
        var offer = Build<EndScreenOffer>();
        Engine.Steps(2);
        Assert.StartsWith("00:59:", offer.timerTextOffline.text);
        int coins = RALVENIXGameConstants.coinBalance;

        UnityPurchasing.ApproveNextPurchase();
        offer.buyProduct();
        Assert.Equal(coins + RALVENIXGameConstants.CoinPack_6, RALVENIXGameConstants.coinBalance);
        Assert.Equal(1000, RALVENIXGameConstants.GracePlay);
        // After the offer purchase, the score screen's coin text shows the new balance.
        Assert.Equal(RALVENIXGameConstants.coinBalance.ToString(), score.totalCoin.text);
        NoExceptions();
    }

    [Fact]
    public void PromotionPopUpSellsItsPromotionsAndUpsellFromTheCachedImages()
    {
        RemoteOffers();
        Host.Datas();
        CacheOffers();
        PromotionsManager popup = null;
        // Each call destroys the previous popup at once and builds a new one, so only one
        // PromotionsManager is live. Across calls the popup moves through the promotion sequence:
        // the first call shows the pack 3 promotion and the second shows the also-play ad.
        Action show = () =>
        {
            if (popup != null) UnityEngine.Object.DestroyImmediate(popup.gameObject);
            popup = Build<PromotionsManager>(p =>
            {
                // All panels start inactive, so each activeSelf check proves the popup switched on
                // that panel itself.
                foreach (var panel in new[] { p.iap_panel, p.also_play_panel, p.upsell_panel, p.multipleUpsellOffers_panel }) panel.SetActive(false);
                var offer = new GameObject("offer");
                offer.SetActive(false);
                // There is one inactive offer slot, with its image as a child and its own time
                // text.
                p.multipleOffers = new[] { offer };
                p.multipleOfferImage = new[] { new GameObject("image").AddComponent<RawImage>() };
                p.multipleOfferImage[0].transform.SetParent(offer.transform);
                p.multipleOfferTimeText = new[] { new GameObject("time").AddComponent<Text>() };
            });
            Engine.Steps(2);
        };
        int coins = RALVENIXGameConstants.coinBalance;

        // False selects the promotion sequence, and true (set further down) selects the upsell
        // offers.
        PromotionsManager.isUpsellPopup = false;
        show();
        Assert.True(popup.iap_panel.activeSelf);
        Assert.Equal(RALVENIXGameConstants.CoinPack_3.ToString(), popup.IAPCOIN.text);
        UnityPurchasing.ApproveNextPurchase();
        popup.BuyPromotionOffer();
        Assert.Equal(coins += RALVENIXGameConstants.CoinPack_3, RALVENIXGameConstants.coinBalance);
        Assert.Equal(1000, RALVENIXGameConstants.GracePlay);

        show();
        Assert.True(popup.also_play_panel.activeSelf);
        popup.openPromotedApp();
        // openedURLs holds exactly the one link the also-play promotion opened.
        Assert.Equal(new[] { "http://store.example/apps/details?id=also" }, Application.openedURLs);

        PromotionsManager.isUpsellPopup = true;
        show();
        Assert.True(popup.multipleOffers[0].activeSelf);
        Assert.StartsWith("00:59:", popup.multipleOfferTimeText[0].text);
        UnityPurchasing.ApproveNextPurchase();
        // BuySpecialOffer takes the image's GameObject, whose parent is the offer slot.
        popup.BuySpecialOffer(popup.multipleOfferImage[0].gameObject);
        Assert.Equal(coins + RALVENIXGameConstants.CoinPack_6, RALVENIXGameConstants.coinBalance);
        NoExceptions();
    }

    [Fact]
    public void MoreDesignsItemIsBoughtWithCoinsOnlyWhenTheyCoverIt()
    {
        Host.Datas();
        // OnlineAPIHelper is what later sends the inventory update to the server.
        new GameObject("OnlineAPIHelper").AddComponent<OnlineAPIHelper>();
        var profile = Build<ProfilePage>(p => p.xmlFile = Resources.Load<TextAsset>("Scene/offlineEvents"));
        Engine.Step();
        profile.styleDiaryName.text = "Weekend Picnic";
        profile.MoreDesigns();
        var designs = Build<ProfilePageMoreDesigns>();
        Engine.Step();
        Assert.Equal("Weekend Picnic", designs.eventName.text);
        // Two right-arrow steps move to the trousers slot, whose sprite must then be loaded.
        designs.onClickRightArrow();
        designs.onClickRightArrow();
        Assert.NotNull(designs.pantSkirtSprite.sprite);
        designs.buyOpponentAssets();

        var thumb = Build<BuyBotLook>(b => { b.gameObject.AddComponent<Button>(); b.selectionPatch.name = "selection"; });
        var purchase = Build<AssetPurchase>(a => a.lockedItemPrefab = thumb.gameObject);
        Engine.Step();
        var pant = purchase.thumbnailsGameObject[1].GetComponent<BuyBotLook>();
        // The thumbnail at index 1 is the trousers, priced at 100 coins.
        Assert.Equal("100", pant.coins.text);
        pant.GetComponent<Button>().onClick.Invoke();
        // With the balance Host.Datas leaves, Buy Now stays hidden. At 150 the balance covers the
        // price.
        Assert.False(purchase.buyNowButton.activeSelf);
        RALVENIXGameConstants.coinBalance = 150;
        pant.GetComponent<Button>().onClick.Invoke();
        Assert.True(purchase.buyNowButton.activeSelf);
        purchase.unlockSpecificItem();

        // 150 - 100 = 50.
        Assert.Equal(50, RALVENIXGameConstants.coinBalance);
        // The unlock is stored twice: in the unlocked outfits list as bottoms_2, and in the
        // PantTable row labelled PANT_2.
        Assert.Equal("bottoms_2", RALVENIXGameConstants.unlockedOutfits[0]);
        using (var db = new SQLite.SQLiteConnection(Application.persistentDataPath + "/starFD.db"))
            Assert.Equal("unlocked", db.ExecuteScalar<string>("select lockState from PantTable where label = ?", "PANT_2"));
        // The purchase is also reported to the server as an /update_inventory request.
        Assert.True(StepUntil(() => Received("/update_inventory").Any()));
        // Rebuilt, the trousers show as owned and open no second purchase.
        var owned = purchase.thumbnailsGameObject[1].GetComponent<BuyBotLook>();
        Assert.True(owned.ownedPatch.gameObject.activeSelf);
        owned.GetComponent<Button>().onClick.Invoke();
        Assert.False(purchase.enoughCoinPopup.activeSelf);
        NoExceptions();
    }
}
