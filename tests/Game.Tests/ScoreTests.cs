/*
 * Drives the end-of-level screen through its rewards and buttons. EndScreen loads the ScoreScene
 * over a prepared GameDatas, builds the ScoreHandlerScript and steps once. Each test then calls
 * the handler's methods and checks the static RALVENIXGameConstants, GameDatas.instance, the
 * scenes recorded in SceneManager.requested and the URLs in Application.openedURLs. Coin results
 * are read right after EndScreen returns, so the payout has already run in its last step. Tests
 * that check a Preloader-side object (the push manager, the back key, the reward button, the
 * config helpers) create it around the end screen as the check needs. Dispose puts back the two
 * remote-config values the tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScoreTests : GameTest, IDisposable
{
    public ScoreTests() : base("Ingame") { }

    // Remote-config values the tests change.
    public void Dispose()
    {
        // The level-reward test counts on this 50, since getBonus takes its balance from 110 to
        // 160.
        RALVENIXGameConstants.LevelBonus = 50;
        // Zero here, while the contest test raises it to 3 so that three events played unlock
        // single player.
        RALVENIXGameConstants.SinglePlayeUnlockViaLevel = 0;
    }

    // The Ingame scene hands over to the ScoreScene: GameDatas (kept, with the level list the main
    // menu loaded), the level's InGameScript (left behind as instance), then the end screen with
    // its camera, panels named as the back key finds them, and the scene's event XML.
    static ScoreHandlerScript EndScreen(bool online, int contestId, float score, bool timeUp = false)
    {
        // GameDatas must exist, and get one step to start, before its instance is read and filled
        // below.
        Host.Datas();
        Engine.Step();
        var data = GameDatas.instance;
        data.onlineContest = online;
        data.contestId = contestId;
        // The level order is keyed by the next contest as text, so contestId 1 reads entry "2" and
        // takes its event_no.
        data.SinglePlayerEventID = (int)data.singleplayer_levelOrder[(contestId + 1).ToString()]["event_no"];
        data.myCurrentScore = score;
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Scene/offlineEvents").text);
        // The offline event list is kept as the NodeList of every event element in the XML.
        data.xmls = doc.GetElementsByTagName("event");
        new GameObject("InGame").AddComponent<InGameScript>().EventName = "Weekend Picnic";
        // This is set before the load so the end screen sees it from its first frame; true makes
        // it the time-up ending, which pays no coins in the contest test.
        RALVENIXGameConstants.showTimeUpLoseScreen = timeUp;
        SceneManager.LoadScene("ScoreScene");
        // This step lets the scene load finish, so the objects built below belong to the
        // ScoreScene rather than the Ingame scene.
        Engine.Step();

        // It is tagged so Camera.main finds it in the new scene.
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        var s = Build<ScoreHandlerScript>(h =>
        {
            // These four panels start hidden, so a test that finds one active knows the handler
            // turned it on.
            foreach (var panel in new[] { h.loadingPopup, h.appRater, h.bestScorePanel, h.unlockPanel }) panel.SetActive(false);
            h.mainPanel.name = "ResultPanel";
            h.appRater.name = "AppRateBox";
            h.bestScorePanel.name = "BestScorePanel";
            // Five patch images match the five best-score PNGs the level-reward test finds written
            // for contest 1.
            h.bestScorePatchArr = Enumerable.Range(0, 5).Select(i => Add<RawImage>("patch" + i)).ToList();
            h.scoreLine.gameObject.AddComponent<TextLocalize>();
            h.coinAnim.AddComponent<ParticleSystem>();
            h.xmlFile = Resources.Load<TextAsset>("Scene/offlineEvents");
        });
        // The handler's startup runs in this step, so payouts, saved images and requested scenes
        // are all in place when EndScreen returns.
        Engine.Step();
        return s;
    }

    // The Preloader's push manager, its push script off until enabled.
    static PNSManager Push()
    {
        var go = new GameObject("PNSManager");
        // The object stays inactive while components are added, so PNSManager does not wake until
        // pnsScript is assigned and switched off; SetActive(true) then runs its startup with both
        // in place.
        go.SetActive(false);
        var m = go.AddComponent<PNSManager>();
        m.pnsScript = go.AddComponent<PNS>();
        m.pnsScript.enabled = false;
        go.SetActive(true);
        return m;
    }

    [Fact]
    public void LevelRewardPaysCoinsRendersBestOutfitsAndGivesTheLevelBonus()
    {
        // Ten levels have been played; after this end screen the bonus flag is Bonus_11, one past
        // that count.
        RALVENIXGameConstants.LevelsPlayed = 10;
        RALVENIXGameConstants.multiPlayerUnlocked = true;
        RALVENIXGameConstants.coinBalance = 100;
        var push = Push();
        // This is an offline level end for contest 1 with a score of 46.
        var s = EndScreen(false, 1, 46);

        // The payout is 10 coins: 100 becomes 110, and the label shows only the earned 10.
        Assert.Equal(110, RALVENIXGameConstants.coinBalance);
        Assert.Equal("10", s.coinsEarned.text);
        // Five best-score images are saved for contest 1 under persistentDataPath/BESTSCORE.
        Assert.Equal(5, Directory.GetFiles(Path.Combine(Application.persistentDataPath, "BESTSCORE"), "BestScore_1_*.png").Length);
        // The end screen switches on the push script that Push left off and counts one activation.
        Assert.True(push.pnsScript.enabled);
        Assert.Equal(1, PNSManager.PNSActivated);
        Assert.False(s.appRater.activeSelf);
        // The bonus is recorded under Bonus_11, and the PopUp scene is requested to offer it.
        Assert.True(PlayerPrefsX.GetBool("Bonus_11"));
        Assert.Equal("PopUp", SceneManager.requested.Last());

        // The PopUp is built with both panels hidden, so levelBonus being active after the step
        // shows it chose the bonus over feedback.
        var pop = Build<PopUp>(p => { p.feedBack.SetActive(false); p.levelBonus.SetActive(false); });
        Engine.Step();
        Assert.True(pop.levelBonus.activeSelf);
        // getBonus adds LevelBonus (50), so 110 becomes 160, and the end screen's total-coin label
        // follows.
        pop.getBonus();
        Assert.Equal(160, RALVENIXGameConstants.coinBalance);
        Assert.Equal("160", s.totalCoin.text);
        NoExceptions();
    }

    [Fact]
    public void ContestRewardAddsWinningBonusUnlocksTheDiaryAndTimeUpPaysNothing()
    {
        RALVENIXGameConstants.coinBalance = 100;
        // With the unlock threshold at 3 and three events played, this contest end unlocks single
        // player and opens the unlockStyleDiary panel.
        RALVENIXGameConstants.SinglePlayeUnlockViaLevel = 3;
        RALVENIXGameConstants.EventsParticipated = 3;
        Host.Datas();
        Engine.Step();
        // These are set before EndScreen; a bot score of 50 against the player's 73 is the winning
        // case.
        GameDatas.instance.MultiplayerIndex = 1;
        GameDatas.instance.EventCount = "1";
        GameDatas.instance.botScore = 50;
        var s = EndScreen(true, 1, 73);

        // The payout is 16 coins plus a 32-coin winning bonus: 100 + 16 + 32 = 148.
        Assert.Equal(16, s.multiplayerCoinsRewarded);
        Assert.Equal(148, RALVENIXGameConstants.coinBalance);
        Assert.Equal("32 Winning Bonus!", s.multiplayerBonusCoin.text);
        Assert.True(RALVENIXGameConstants.SinglePlayerUnlocked);
        Assert.Equal("unlockStyleDiary", GameMethods.activePanel);

        // The same contest, ended by the timer, leaves the balance at 148 and hides the
        // double-coin offer.
        s = EndScreen(true, 1, 73, true);
        Assert.Equal(148, RALVENIXGameConstants.coinBalance);
        Assert.False(s.multiplayerDoubleCoin.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void RewardedVideoDoublesTheCoinsOnce()
    {
        // before is read after the end screen's payout has run.
        var s = EndScreen(false, 1, 46);
        int before = RALVENIXGameConstants.coinBalance;

        // The balance rises by 20 from that value and the label reads 20; both double-coin buttons
        // are then hidden, so the video is offered only once.
        s.doubleCoins();

        NoExceptions();
        Assert.Equal(before + 20, RALVENIXGameConstants.coinBalance);
        Assert.Equal("20", s.coinsEarned.text);
        Assert.False(s.doubleCoin.activeSelf);
        Assert.False(s.multiplayerDoubleCoin.activeSelf);
    }

    [Fact]
    public void NextLevelStopsAtTheGracePlayLimitOffline()
    {
        // With GracePlay at 2, an offline Next is refused with the grace-play popup, and contestId
        // stays at 1.
        RALVENIXGameConstants.GracePlay = 2;
        var s = EndScreen(false, 1, 46);
        // The list is cleared so only the scenes Next asks for are compared.
        SceneManager.requested.Clear();

        Application.internetReachability = NetworkReachability.NotReachable;
        s.onClickNext();
        Assert.Equal(new[] { "PopUp" }, SceneManager.requested);
        Assert.Equal("gracePlayPanel", GameMethods.activePanel);
        Assert.Equal(1, GameDatas.instance.contestId);

        // Once online, the same Next loads Ingame for contest 2 with event id 2 from the level
        // order.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        s.onClickNext();
        Assert.Equal("Ingame", SceneManager.requested.Last());
        Assert.Equal(2, GameDatas.instance.contestId);
        Assert.Equal(2, GameDatas.instance.SinglePlayerEventID);
        NoExceptions();
    }

    [Fact]
    public void ReplayHomeAndModeButtonsAskForTheirScenes()
    {
        new GameObject("BackButtonScript").AddComponent<BackButtonScript>();
        var s = EndScreen(false, 1, 46);
        SceneManager.requested.Clear();

        // Four taps give four requests: Replay reloads Ingame, while Home, Style Diary and Style
        // Event each go to MainMenu with a flag telling the menu what to open; Style Event also
        // sets onlineContest.
        s.onClickReplay();
        s.onClickHome();
        Assert.False(GameDatas.instance.onlineContest);
        s.onClickStyleDiary();
        Assert.True(MainMenuScript.doOpenStyleDiary);
        s.onClickStyleEvent();
        Assert.True(GameDatas.instance.onlineContest && MainMenuScript.doOpenStyleEvent);

        Assert.Equal(new[] { "Ingame", "MainMenu", "MainMenu", "MainMenu" }, SceneManager.requested);
        NoExceptions();
    }

    [Fact]
    public void NextOnlineEventOpensTheOpponentSearch()
    {
        Host.Datas();
        // This is reset so the wait below ends on this DownloadingContent loading, not on a value
        // left from before.
        DownloadingContent.onlineContestLoaded = false;
        var dc = new GameObject("DownloadingContent").AddComponent<DownloadingContent>();
        dc.EventHeaderURL = new List<string>();
        dc.BGURL = new List<string>();
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded));
        // With event count 0, a non-special event and the online event XML in place, online Next
        // moves to contest 2, named Street Style.
        GameDatas.instance.EventCount = "0";
        GameDatas.instance.isSpecialEvent = "no";
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Scene/onlineEvents").text);
        GameDatas.instance.OnlineXML = doc.GetElementsByTagName("event");
        GameDatas.instance.onlineImageMapping["1-promo"] = new GameObject("promo").AddComponent<Image>();
        var s = EndScreen(true, 1, 73);
        SceneManager.requested.Clear();

        // Online Next goes to the opponent search rather than to Ingame.
        s.onClickNextOnline();

        NoExceptions();
        Assert.Equal(2, GameDatas.instance.contestId);
        Assert.Equal("Street Style", GameDatas.instance.eventName);
        Assert.Equal(new[] { "OpponentSearch" }, SceneManager.requested);
    }

    [Fact]
    public void BestOutfitsAreBrowsedAndTheirItemsOfferedForSale()
    {
        var s = EndScreen(false, 1, 46);
        SceneManager.requested.Clear();

        // Opening outfit 0 swaps the main panel for the best-score panel; at the first outfit the
        // left arrow is hidden, and pressing it stays at 0.
        s.onClickSeeMoreOutfits(0);
        Assert.True(s.bestScorePanel.activeSelf);
        Assert.False(s.mainPanel.activeSelf);
        Assert.False(s.leftArrow.activeSelf);
        s.onClickLeftArrow();
        Assert.Equal(0, s.currentBest);
        // Moving right to outfit 1 brings the left arrow back.
        s.onClickRightArrow();
        Assert.Equal(1, s.currentBest);
        Assert.True(s.leftArrow.activeSelf);

        // Buying fills the first purchase list with the shown outfit's four item labels and
        // requests the AssetPurchase scene.
        s.buyOpponentAssets();
        Assert.Equal(new[] { "DRES_1", "SHOE_2", "JWLS_2", "HAIR_2" }, GameDatas.instance.purchasableItems[0].Select(t => t.label));
        Assert.Equal(new[] { "AssetPurchase" }, SceneManager.requested);
        NoExceptions();
    }

    [Fact]
    public void AppRaterShowsOnTheThirdEndScreenOfAnInstallDay()
    {
        // installDay holds DateTime.ToBinary text for one day ago, and with RateUs_CountDay_1 at 2
        // the rater box shows on this end screen.
        PlayerPrefs.SetString("installDay", DateTime.Now.AddDays(-1).ToBinary().ToString());
        RALVENIXGameConstants.RateUs_CountDay_1 = 2;
        var s = EndScreen(false, 1, 46);
        Assert.True(s.appRater.activeSelf);

        // Offline, Rate keeps the box open and marks nothing; online it closes the box, sets
        // RateUsDone and opens AppRateURL once.
        Application.internetReachability = NetworkReachability.NotReachable;
        s.onRateClick();
        Assert.True(s.appRater.activeSelf);
        Assert.False(RALVENIXGameConstants.RateUsDone);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        s.onRateClick();
        Assert.False(s.appRater.activeSelf);
        Assert.True(RALVENIXGameConstants.RateUsDone);
        Assert.Equal(new[] { RALVENIXGameConstants.AppRateURL }, Application.openedURLs);
        NoExceptions();
    }

    [Fact]
    public void EndScreenButtonsOpenTheirScenesAndLinks()
    {
        var s = EndScreen(false, 1, 46);
        SceneManager.requested.Clear();

        // Six calls request six scenes in order. Feedback and vote both open the PopUp, vote on
        // its notEnoughCoin panel. Profile goes through Loading with openProfile set, then come
        // Store, PromotionPopUp as an upsell, and Rewards. Yoyo requests no scene and only opens
        // yoyoClickURL.
        s.openFeedBack();
        Assert.Equal("feedBack", GameMethods.activePanel);
        s.onClickVote();
        Assert.Equal("notEnoughCoin", GameMethods.activePanel);
        s.openProfile();
        s.openStore();
        s.openSpecialOffer();
        s.openBonus();
        s.Yoyo();

        Assert.Equal(new[] { "PopUp", "PopUp", "Loading", "Store", "PromotionPopUp", "Rewards" }, SceneManager.requested);
        Assert.True(RALVENIXGameConstants.openProfile && PromotionsManager.isUpsellPopup);
        Assert.Equal(new[] { s.yoyoClickURL }, Application.openedURLs);
        NoExceptions();
    }

    [Fact]
    public void GiftBoxOpensWhenDueAndAVideoDoublesOrResetsIt()
    {
        var s = EndScreen(false, 1, 46);
        // The reward system reads its time from the test host's /clock.
        var rs = new GameObject("RewardSystem").AddComponent<RewardSystem>();
        rs.worldClockUrl = Host.baseUrl + "/clock";
        var button = new GameObject("RewardButton", typeof(Image), typeof(Button));
        // The button is inactive while RewardButton is added, so its blip and timer are set before
        // it wakes.
        button.SetActive(false);
        var rb = button.AddComponent<RewardButton>();
        rb.blip = new GameObject("blip").AddComponent<Image>();
        rb.timer = new GameObject("timer").AddComponent<Text>();
        button.SetActive(true);
        Assert.True(StepUntil(() => rs.isInitialized));
        Assert.NotEmpty(Received("/clock"));
        // After 20 more steps the button shows the blip and hides the timer, meaning a reward is
        // due.
        Engine.Steps(20);
        Assert.True(rb.blip.gameObject.activeSelf && !rb.timer.gameObject.activeSelf);

        // Tapping the button requests Rewards; the RewardInterface is then built as that scene
        // holds it.
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Rewards", SceneManager.requested.Last());
        var gift = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        // One 2x2 sprite serves as both closed and open art for all five boxes.
        gift.name = "Gift_BlueShine";
        var ri = Build<RewardInterface>(r =>
        {
            r.BoxOpen = Enumerable.Range(0, 5).Select(i => gift).ToArray();
            r.Rboxes = Enumerable.Range(0, 5).Select(i => new GameObject("Box" + i, typeof(Image), typeof(Button), typeof(RewardBox)).GetComponent<RewardBox>()).ToArray();
            foreach (var b in r.Rboxes) b.BoxButton.image.sprite = gift;
        });
        Engine.Step();
        Assert.True(ri.BoxesPanel.activeSelf);
        Assert.False(ri.TimeRemainingPanel.activeSelf);

        // Opening box 0 pays its coins and stores LastRewardTime. The video then pays the same
        // again, so the total gain is twice the box's coins, and the double button hides.
        int before = RALVENIXGameConstants.coinBalance, coins = ri.Rboxes[0].coins;
        ri.Rboxes[0].BoxButton.onClick.Invoke();
        Assert.Equal(before + coins, RALVENIXGameConstants.coinBalance);
        Assert.True(PlayerPrefs.HasKey("LastRewardTime"));
        ri.WatchVideoToDoubleCoins();
        Assert.Equal(before + 2 * coins, RALVENIXGameConstants.coinBalance);
        Assert.False(ri.DoubleItButton.gameObject.activeSelf);
        Engine.Steps(30);

        // Leaving after the claim shows the countdown, locks the boxes and offers Collect Now, and
        // the reward button swaps its blip for the timer.
        ri.Goback();
        Assert.True(ri.TimeRemainingPanel.activeSelf);
        Assert.False(ri.BoxesPanel.activeSelf);
        Assert.False(ri.Rboxes[0].BoxButton.interactable);
        Assert.True(ri.CollectNowButton.gameObject.activeSelf);
        Assert.True(rb.timer.gameObject.activeSelf && !rb.blip.gameObject.activeSelf);

        // The reset video brings the boxes back and makes them tappable again.
        ri.WatchVideoToResetRewardTimer();
        Assert.True(ri.BoxesPanel.activeSelf);
        Assert.True(ri.Rboxes[0].BoxButton.interactable);
        NoExceptions();
    }

    [Fact]
    public void AppRaterSceneRatesOrClosesThroughTheBackKey()
    {
        new GameObject("BackButtonScript").AddComponent<BackButtonScript>();
        var s = EndScreen(false, 1, 46);
        // AppRaterHelper is put on the end screen's AppRateBox, and the box is shown.
        var rater = s.appRater.AddComponent<AppRaterHelper>();
        s.appRater.SetActive(true);

        // Remind later closes the box and brings the result panel back.
        rater.onRemindLaterClick();
        Assert.False(s.appRater.activeSelf);
        Assert.True(s.mainPanel.activeSelf);

        s.appRater.SetActive(true);
        // Rate makes the same online check as the end screen's own rate button.
        Application.internetReachability = NetworkReachability.NotReachable;
        rater.onRateClick();
        Assert.True(s.appRater.activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        rater.onRateClick();
        Assert.False(s.appRater.activeSelf);
        Assert.True(RALVENIXGameConstants.RateUsDone);
        Assert.Equal(new[] { RALVENIXGameConstants.AppRateURL }, Application.openedURLs);
        NoExceptions();
    }

    [Fact]
    public void DailyRewardsCalendarOpensWithTheConfigTable()
    {
        new GameObject("BackButtonScript").AddComponent<BackButtonScript>();
        // The wait ends when the config helpers have written the DailyRewards preference, holding
        // seven amounts from 50 to 350.
        new GameObject("RemoteConfigHelper").AddComponent<RemoteConfigHelper>();
        new GameObject("LoadDynamicData").AddComponent<LoadDynamicData>();
        new GameObject("FetchInterstitialLinkData").AddComponent<FetchInterstitialLinkData>();
        Assert.True(StepUntil(() => PlayerPrefs.HasKey("DailyRewards")));
        Assert.Equal(new[] { "50", "100", "150", "200", "250", "300", "350" }, PlayerPrefsX.GetStringArray("DailyRewards", "", 0));
        var s = EndScreen(false, 1, 46);

        // With no calendar object present, the end screen requests the DailyReward scene.
        s.openDailyRewards();
        Engine.Step();
        Assert.Equal("DailyReward", SceneManager.requested.Last());
        // Once a DailyRewardsInterface exists with its canvas hidden, the same call shows that
        // canvas instead, and the back key hides it again.
        var calendar = new GameObject("DailyRewards").AddComponent<NiobiumStudios.DailyRewardsInterface>();
        calendar.canvas = new GameObject("Canvas").transform;
        calendar.canvas.gameObject.SetActive(false);

        s.openDailyRewards();
        Assert.True(calendar.canvas.gameObject.activeSelf);
        BackButtonScript.instance.backButtonPressed();
        Assert.False(calendar.canvas.gameObject.activeSelf);
        Assert.False(RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift);
        NoExceptions();
    }
}
