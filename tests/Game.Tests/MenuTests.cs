/*
 * Tests for the Intro and main menu scenes, run on the engine's step-driven scene manager. Each
 * test builds the scene objects it needs by hand: `Persistent` for the objects kept between
 * scenes, `Menu` for the MainMenu scene and `PopUpScene` for the PopUp scene once that scene has
 * been requested. The test then calls a menu method or presses Back, steps frames, and checks the
 * requested scenes, the static game flags, the server requests and the MoPub, alert and URL
 * records. Most tests call `Persistent` before `Menu`. `Dispose` puts back the static values the
 * tests change.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Intro and the main menu: start, sign-in, exit popup, the modes and their unlocks, the menu buttons,
// the update prompt, the upsell, consent, contest prizes and the back key.
public class MenuTests : GameTest, System.IDisposable
{
    /// <summary>
    /// The scene name goes to the base class; tests about the Intro switch to it themselves through
    /// `InIntro`.
    /// </summary>
    public MenuTests() : base("MainMenu") { }

    // The persistent objects the Preloader leaves behind.
    static void Persistent()
    {
        Sound();
        Host.Datas();
        Add<OnlineAPIHelper>("OnlineAPIHelper");
        var contests = Add<DownloadingContent>("DownloadingContent");
        // The header and background URL lists start empty rather than null, since nothing else
        // assigns them on this hand-added component.
        contests.EventHeaderURL = new List<string>();
        contests.BGURL = new List<string>();
        Add<BackButtonScript>("BackButtonScript");
        // Its packs are in place: the menu only resumes its queue, so it is not started here.
        AssetDownloadHelper.assetsDownloaded = true;
        AssetDownloadHelper.instance = Panel("AssetDownloadHelper").AddComponent<AssetDownloadHelper>();
    }

    // The MainMenu scene's objects that MainMenuScript's Awake and Start touch.
    static MainMenuScript Menu()
    {
        // The root is only activated at the end, after every field is assigned, so
        // `MainMenuScript` sees its references in `Awake` and `Start`.
        var root = Panel("MainMenu");
        var m = root.AddComponent<MainMenuScript>();
        m.totalCoinMainMenu = Add<Text>("TotalCoin");
        m.totalCoinsEvents = Add<Text>("TotalCoinEvents");
        m.mainMenuPanel = Panel("MainMenuPanel", true);
        m.offlinePlayPanel = Panel("OfflinePlayPanel");
        m.permissionPopup = Panel("PermissionPoup");
        m.updatePanel = Panel("UpdateAlertPopUp");
        m.IAPUpsellYOYO = Panel("UpsellYOYO");
        m.upsellYOYORawImage = Add<RawImage>("UpsellYOYOImage");
        m.playServicesButton = Add<Image>("PlayServices");
        m.btnOffline = Panel("StyleDiaryButton", true);
        m.btnOnline = Panel("StyleEventsButton", true);
        // Every public field whose name ends in "patch" or "Patch" gets its own active panel named
        // after the field. For example, `onlineLockpatch` becomes a panel that the unlock test
        // later expects to be hidden.
        foreach (var f in typeof(MainMenuScript).GetFields().Where(f => f.Name.EndsWith("patch") || f.Name.EndsWith("Patch")))
            f.SetValue(m, Panel(f.Name, true));
        var modes = m.modeSceneImageHandler = Add<ModeSceneImageHandler>("ModeImages");
        modes.singlePlayer = Add<Image>("SinglePlayer");
        modes.multiPlayer = Add<Image>("MultiPlayer");
        // Both sprite fields get the same two-slot array of empty entries, so index 0 or 1 stays
        // in range for either mode.
        modes.singlePlayerImage = modes.MultiplayerImage = new Sprite[2];
        m.privacyPolicy = Add<PrivacyPolicyScript>("PrivacyPolicy");
        m.privacyPolicy.ralvenixPrivacyPopup = Panel("PrivacyPopup");
        m.privacyPolicy.privacyContentAndroid = Panel("PrivacyAndroid");
        m.privacyPolicy.privacyContentIOS = Panel("PrivacyIOS");
        m.offlineEventXML = Resources.Load<TextAsset>("Scene/offlineEvents");
        m.onlineEventXML = Resources.Load<TextAsset>("Scene/onlineEvents");
        root.SetActive(true);
        return m;
    }

    // The PopUp scene's objects for the unlock, not-enough-coins and prize panels.
    static PopUp PopUpScene()
    {
        // Built the same way as `Menu`: fields first, then activation at the end. Tests call it
        // only after the PopUp scene reports loaded.
        var root = Panel("PopUp");
        var p = root.AddComponent<PopUp>();
        p.totalCoin = Add<Text>("TotalCoin");
        p.feedBack = Panel("feedBack");
        p.unlockStyleEvent = Panel("unlockStyleEvent");
        p.coinPanel = Panel("CoinPanel");
        p.okayButton = Panel("OkayButton");
        p.playnowButton = Panel("PlayNowButton");
        p.unlockButton = Panel("UnlockButton");
        p.styleEventUnlockCoin = Add<Text>("StyleEventUnlockCoin");
        p.styleDiaryunlocked = Add<Text>("StyleDiaryUnlocked");
        p.styleEventunlocked = Add<Text>("StyleEventUnlocked");
        p.unlockNowButton = Add<Button>("UnlockNow");
        p.PlayNowButton = Add<Button>("PlayNow");
        p.notEnoughCoin = Panel("notEnoughCoin");
        p.styleDiaryBtn = Panel("StyleDiaryBtn");
        p.styleEventBtn = Panel("StyleEventBtn");
        p.styleEventText1 = Add<Text>("StyleEventText1");
        p.styleEventText2 = Add<Text>("StyleEventText2");
        p.notEnoughCoinText = Add<Text>("NotEnoughCoinText");
        p.unlockVote = Panel("unlockVote");
        p.voteCoin = Add<Text>("VoteCoin");
        p.voteUnlockCoin = Add<Text>("VoteUnlockCoin");
        p.winnerList = Panel("WinnersList");
        p.resultHolder = Panel("ResultHolder", true);
        // The row is both placed in the scene and used as `resultPrefab`. Its name and coin labels
        // are parented under it, so `GetComponentInChildren` can reach the coin text of a listed
        // prize.
        var row = Panel("ResultRow", true);
        row.AddComponent<Button>();
        var result = row.AddComponent<ResultButtonUtility>();
        result.eventNameText = Add<Text>("EventName");
        result.coinText = Add<Text>("Coins");
        result.eventNameText.transform.SetParent(row.transform);
        result.coinText.transform.SetParent(row.transform);
        p.resultPrefab = row;
        Add<ScrollerClass>("Scroller");
        root.SetActive(true);
        return p;
    }

    /// <summary>
    /// One call is one Escape press, handled in a single frame.
    /// </summary>
    static void Back() { Input.keysDown.Add(KeyCode.Escape); Engine.Step(); }

    /// <summary>
    /// The step lets the Intro scene finish loading before the test touches it.
    /// </summary>
    static void InIntro() { SceneManager.LoadScene("Intro"); Engine.Step(); }

    [Fact]
    public void StartFromIntroAsksForMainMenuWithBannerAndContests()
    {
        InIntro();
        Persistent();
        var privacy = Add<PrivacyPolicyScript>("PrivacyPolicy");
        // Cleared so that the wait below only succeeds on a load made in this run.
        DownloadingContent.onlineContestLoaded = false;
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded && File.Exists(Data("VotingDetails.txt"))));
        // Requests and ad calls from the Intro's own start are dropped, so the checks below see
        // only what `loadMainMenu` causes. The clear is done under `lock (Server)`, the same
        // object the lock statement guards.
        lock (Server) Server.Requests.Clear();
        MoPub.calls.Clear();

        privacy.loadMainMenu();
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded));

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // The banner call ends in " True", meaning it is shown.
        Assert.Contains(MoPub.calls, c => c.StartsWith("showBanner ") && c.EndsWith(" True"));
        Assert.NotEmpty(Received("/contest_schedules"));
        Assert.Contains("<assignment>Red Carpet</assignment>", File.ReadAllText(Data("onlineDetails.txt")));
        Assert.True(StepUntil(() => File.Exists(Data("WinnerDetails.txt"))));
        // With no prize to collect, the PopUp scene is never loaded.
        Assert.False(SceneManager.GetSceneByName("PopUp").isLoaded);
        NoExceptions();
    }

    [Fact]
    public void IntroSignsInAndRegistersThePlayer()
    {
        // Reset so that the wait below only ends on this run's registration.
        InventoryHandler.EmailSent = false;
        InIntro();
        Intro();
        Assert.True(StepUntil(() => InventoryHandler.EmailSent));
        // Registration is a `/submit` form with `contestMode` "register", carrying the signed-in
        // player's id.
        Assert.Contains(Received("/submit"), r => r.Form["contestMode"] == "register" && r.Form["googleId"] == Prime31.PlayGameServices.playerId);
        Assert.Equal(1, PlayerPrefs.GetInt("googlesingout"));
        NoExceptions();
    }

    [Fact]
    public void FailedSignInAsksToUpdatePlayServices()
    {
        // A cancelled sign-in shows no alert; the later update alert opens the market page once a tap.
        Prime31.PlayGameServices.authenticationError = "SIGN_IN_CANCELLED";
        Prime31.EtceteraAndroid.alerts.Clear();
        InIntro();
        Intro();
        // Three frames give the Intro time to react to the failed sign-in.
        Engine.Steps(3);
        Assert.Empty(Prime31.EtceteraAndroid.alerts);
        Prime31.PlayGameServices.authenticationError = "SERVICE_VERSION_UPDATE_REQUIRED";
        InIntro();
        Intro();
        Engine.Steps(3);
        Assert.Single(Prime31.EtceteraAndroid.alerts, a => a[0] == "Update Google Play Services");
        // Answering the alert with "Update Now" opens the Play Services market page once.
        Prime31.EtceteraAndroidManager.answerAlert("Update Now");
        Assert.Single(Application.openedURLs, u => u == "market://details?id=com.google.android.gms");
        // A failed sign-in never registers the player.
        Assert.Empty(Received("/submit"));
        NoExceptions();
    }

    [Fact]
    public void BackKeyOnIntroTogglesTheExitPopupAndQuits()
    {
        InIntro();
        var intro = Intro();
        Engine.Step();
        MoPub.calls.Clear();
        // The first press opens the exit popup and shows the exit banner. Its ID is chosen by
        // device size: the phone ID on phones, the tablet ID otherwise.
        Back();
        Assert.True(intro.exitPopUp.activeSelf);
        Assert.Equal("showBanner " + (DeviceSize.isPhone() ? GameData.mopubExitBannerID_Phone : GameData.mopubExitBannerID_Tab) + " True", MoPub.calls.Last());
        Back();
        Assert.False(intro.exitPopUp.activeSelf);
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, a further press leaves the popup closed and shows `defaultAd` instead.
        Back();
        Assert.False(intro.exitPopUp.activeSelf);
        Assert.True(intro.defaultAd.activeSelf);
        intro.CloseGame(intro.exitPopUp);
        Assert.True(Application.quitRequested);
        NoExceptions();
    }

    [Fact]
    public void StyleDiaryOpensItsLevelList()
    {
        Persistent();
        var menu = Menu();
        Engine.Step();
        menu.onClickStyleDiary();
        Engine.Step();
        Assert.Equal("OfflineEventsLists", SceneManager.GetActiveScene().name);
        // Opening the Style Diary fills `xmls` and marks the session as not an online contest.
        Assert.True(GameDatas.instance.xmls.Count > 0);
        Assert.False(GameDatas.instance.onlineContest);
        NoExceptions();
    }

    [Fact]
    public void LockedStyleEventsAreBoughtWithCoinsThroughThePopUp()
    {
        Persistent();
        var menu = Menu();
        Engine.Step();
        // With a balance of 1200, the label below reads "200". Together with the balance check,
        // this pins `multiplayerUnlock` at 1000.
        RALVENIXGameConstants.coinBalance = 1200;
        menu.onClickOnlineEvents();
        // The panel to show is recorded before the PopUp scene loads; the test adds that scene's
        // objects only after the step.
        Assert.Equal("unlockStyleEvent", GameMethods.activePanel);
        Engine.Step();
        Assert.True(SceneManager.GetSceneByName("PopUp").isLoaded);
        var popUp = PopUpScene();
        Engine.Step();
        Assert.True(popUp.unlockStyleEvent.activeSelf);

        popUp.unlockNowButton.onClick.Invoke();
        Assert.Equal(1200 - RALVENIXGameConstants.multiplayerUnlock, RALVENIXGameConstants.coinBalance);
        Assert.True(RALVENIXGameConstants.multiPlayerUnlocked);
        Assert.Equal("200", menu.totalCoinsEvents.text);
        Assert.False(menu.onlineLockpatch.activeSelf);
        // `screenNumber` 1 opens the Style Events list before the Loading scene is requested.
        Assert.Equal(1, OnlineEventsListsManager.screenNumber);
        Assert.Equal("Loading", SceneManager.requested.Last());
        NoExceptions();
    }

    [Fact]
    public void WithoutTheCoinsALockedModeOffersTheStore()
    {
        Persistent();
        var menu = Menu();
        Engine.Step();
        // The starting balance of 500 is below `votingUnlock`. The coins and the lock stay
        // unchanged, and the PopUp shows the shortfall text instead.
        menu.onClickVote();
        Assert.Equal("notEnoughCoin", GameMethods.activePanel);
        Engine.Step();
        var popUp = PopUpScene();
        Engine.Step();
        Assert.True(popUp.notEnoughCoin.activeSelf);
        Assert.StartsWith("You've 500 coins.\nYou need " + RALVENIXGameConstants.votingUnlock + " coins", popUp.notEnoughCoinText.text);
        Assert.Equal(500, RALVENIXGameConstants.coinBalance);
        Assert.False(RALVENIXGameConstants.votingUnlocked);

        // The Store scene replaces the PopUp, which is unloaded.
        popUp.openStore();
        Engine.Step();
        Assert.True(SceneManager.GetSceneByName("Store").isLoaded);
        Assert.False(SceneManager.GetSceneByName("PopUp").isLoaded);
        NoExceptions();
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesLinksAndAchievements()
    {
        Persistent();
        var menu = Menu();
        Engine.Step();
        // The count taken beforehand limits the comparison to the four scenes these calls request,
        // in call order. `openProfile` goes through Loading and sets the `openProfile` flag.
        int before = SceneManager.requested.Count;
        menu.onClickSettingBtn();
        menu.openProfile();
        menu.openStore();
        menu.openFeedBack();
        Assert.Equal(new[] { "Settings", "Loading", "Store", "PopUp" }, SceneManager.requested.Skip(before));
        Assert.True(RALVENIXGameConstants.openProfile);
        Assert.Equal("feedBack", GameMethods.activePanel);

        // The three links open in call order: privacy policy, more games, rate us.
        menu.openPrivacy();
        menu.onMoreGamesClick();
        menu.onRateUsClick();
        Assert.Equal(new[] { RALVENIXGameConstants.PrivacyPolicyUrl, RALVENIXGameConstants.MoreGamesURL, RALVENIXGameConstants.AppRateURL }, Application.openedURLs);

        // The achievements UI is shown only for a signed-in player.
        Prime31.PlayGameServices.signedIn = true;
        Prime31.PlayGameServices.achievementsShown = false;
        menu.showAchievements();
        Assert.True(Prime31.PlayGameServices.achievementsShown);
        NoExceptions();
    }

    [Fact]
    public void OfflineTheMenuLinksOpenNothingAndSayWhy()
    {
        Persistent();
        var menu = Menu();
        Engine.Step();
        Application.internetReachability = NetworkReachability.NotReachable;
        Prime31.EtceteraAndroid.alerts.Clear();
        Prime31.EtceteraAndroid.toasts.Clear();
        menu.openPrivacy();
        menu.onRateUsClick();
        menu.showAchievements();
        Assert.Empty(Application.openedURLs);
        // Of the three calls, two raise the no-internet alert and one a toast, and no URL is
        // opened.
        Assert.Equal(2, Prime31.EtceteraAndroid.alerts.Count(a => a[0] == "NO INTERNET CONNECTION."));
        Assert.Equal("No Internet Connection", Assert.Single(Prime31.EtceteraAndroid.toasts));
        NoExceptions();
    }

    [Fact]
    public void ANewerVersionIsPromptedAtMostThreeTimes()
    {
        Persistent();
        // Zeroed so that the wait below ends only when `FetchInterstitialLinkData` has fetched a
        // version. App version "0.9" is then older than the fetched one.
        RALVENIXGameConstants.latest_version = 0;
        Add<FetchInterstitialLinkData>("FetchInterstitialLinkData");
        Assert.True(StepUntil(() => RALVENIXGameConstants.latest_version > 0));
        Application.version = "0.9";
        RALVENIXGameConstants.UpdateAlertShown = false;
        var menu = Menu();
        Engine.Step();
        Assert.True(menu.updatePanel.activeSelf);
        Assert.Equal(1, RALVENIXGameConstants.UpdateAlertCount);
        menu.onUpdateButtonClick();
        Assert.Equal(RALVENIXGameConstants.UpdateUrl, Assert.Single(Application.openedURLs));

        menu.updatePanel.SetActive(false);
        // With three prompts already counted, `checkUpdateAlert` keeps the panel closed.
        RALVENIXGameConstants.UpdateAlertCount = 3;
        RALVENIXGameConstants.UpdateAlertShown = false;
        menu.checkUpdateAlert();
        Assert.False(menu.updatePanel.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheCachedUpsellOfferShowsItsButtonAndOpensThePromotion()
    {
        Persistent();
        string upsell = Data("upsellYoYoImg_1.upsell");
        // The promotion image is fetched from the host and written under the file name the menu
        // reads as the cached upsell.
        using (var png = new System.Net.Http.HttpClient()) File.WriteAllBytes(upsell, png.GetByteArrayAsync(Host.baseUrl + "/images/promo_1.png").Result);
        PromoCaching.upsellLoaded = true;
        RALVENIXGameConstants.sessionCount = 2;
        var menu = Menu();
        // With the upsell cached and a session count of 2, building the menu alone requests the
        // promotion popup and shows the upsell button, checked before any step.
        Assert.True(PromotionsManager.showUpsellPopUp);
        Assert.Equal("PromotionPopUp", SceneManager.requested.Last());
        Assert.True(menu.IAPUpsellYOYO.activeSelf);
        Assert.NotNull(menu.upsellYOYORawImage.texture);

        menu.openUpsellPopup();
        Assert.True(PromotionsManager.isUpsellPopup && RALVENIXGameConstants.isFloating);
        // Opening the upsell requests PromotionPopUp a second time and flags it as a floating
        // upsell popup.
        Assert.Equal(2, SceneManager.requested.Count(r => r == "PromotionPopUp"));

        File.Delete(upsell);
        // Once the cached file is gone, the upsell button is hidden.
        menu.handleUpsellPopup();
        Assert.False(menu.IAPUpsellYOYO.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void PrivacyConsentComesBeforeTheLocationPermissionWhichIsAskedOnce()
    {
        Persistent();
        const string location = "android.permission.ACCESS_COARSE_LOCATION";
        Prime31.EtceteraAndroid.requestedPermissions.Clear();
        MoPubAndroid.CurrentConsentStatus = MoPubAndroid.Consent.Status.Unknown;
        MoPub.IsGdprApplicable = true;
        MoPub.calls.Clear();
        RALVENIXGameConstants.isShowingLocationPermission = true;
        var menu = Menu();
        // The location prompt is marked as asked at menu start. Yet no permission is requested
        // while the privacy popup is still open.
        Assert.Equal(1, PlayerPrefs.GetInt("LocationPermissionAsked"));
        Assert.True(menu.privacyPolicy.ralvenixPrivacyPopup.activeSelf);
        Assert.Empty(Prime31.EtceteraAndroid.requestedPermissions);

        // Accepting the privacy policy closes the popup, shows MoPub's consent dialog and requests
        // coarse location exactly once.
        menu.privacyPolicy.AcceptRALVENIXPrivayPolicy();
        Assert.True(RALVENIXGameConstants.MopubGDPRPopupShown);
        Assert.False(menu.privacyPolicy.ralvenixPrivacyPopup.activeSelf);
        Assert.Equal(location, Assert.Single(Prime31.EtceteraAndroid.requestedPermissions));
        Assert.Contains("ShowConsentDialog", MoPub.calls);

        // A later ask sees the stored flag and requests nothing more.
        menu.AskLocationPermission();
        Assert.Single(Prime31.EtceteraAndroid.requestedPermissions);
        NoExceptions();
    }

    // The entry is scored 0 so that it joins the bottom of contest 1 on the shared server stand-in.
    [Fact]
    public void PrizesWonInPastContestsAreCollected()
    {
        // A fresh id each run makes the score-0 entry in contest 1 a new one for this player.
        RALVENIXGameConstants.googlePlayerId = "winner-" + System.Guid.NewGuid().ToString("N");
        using (var http = new System.Net.Http.HttpClient())
            http.PutAsync(Host.baseUrl + "/uploads/add?contest_id=1&user_id=" + RALVENIXGameConstants.googlePlayerId + "&score_earned=0", new System.Net.Http.ByteArrayContent(new byte[1])).Result.EnsureSuccessStatusCode();
        OnlineAPIHelper.showResult = false;
        Persistent();
        var menu = Menu();
        Assert.True(StepUntil(() => SceneManager.GetSceneByName("PopUp").isLoaded));
        Assert.Equal("winnersList", GameMethods.activePanel);
        string won = File.ReadAllText(Data("WonEvents.txt"));
        // The prize is read from the first `<coins>` value saved in WonEvents.txt.
        int prize = int.Parse(System.Text.RegularExpressions.Regex.Match(won, "<coins>(\\d+)</coins>").Groups[1].Value);
        var popUp = PopUpScene();
        Engine.Steps(2);
        Assert.True(popUp.winnerList.activeSelf);
        Assert.Equal(prize.ToString(), popUp.resultHolder.GetComponentInChildren<ResultButtonUtility>().coinText.text);

        popUp.getReward();
        // Collecting adds the prize to the starting 500; for example, a prize of 30 gives 530 both
        // in the balance and in the label.
        Assert.Equal(500 + prize, RALVENIXGameConstants.coinBalance);
        Assert.Equal(prize, RALVENIXGameConstants.EarnedCoin);
        Assert.Equal((500 + prize).ToString(), menu.totalCoinsEvents.text);
        Assert.True(StepUntil(() => Received("/contest/claim").Any()));
        NoExceptions();
    }

    [Fact]
    public void CheatCoinsAddAHundredThousand()
    {
        Persistent();
        var menu = Menu();
        // 500 starting coins plus 100000 give 100500, shown on the main menu label.
        menu.CheatCoins();
        Assert.Equal(100500, RALVENIXGameConstants.coinBalance);
        Assert.Equal("100500", menu.totalCoinMainMenu.text);
    }

    [Fact]
    public void BackKeyClosesTheTopPanelThenLeavesTheMainMenuForIntro()
    {
        Persistent();
        var menu = Menu();
        Engine.Step();
        // With the update panel open, the first press only closes it. The second press leaves for
        // the Intro and hides the banner, with a call ending in " False".
        menu.updatePanel.SetActive(true);
        MoPub.calls.Clear();
        Back();
        Assert.False(menu.updatePanel.activeSelf);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Back();
        Engine.Step();
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.Contains(MoPub.calls, c => c.StartsWith("showBanner ") && c.EndsWith(" False"));
        NoExceptions();
    }

    public void Dispose()
    {
        // Puts back the static values the tests above change, so later tests start from the same
        // state.
        Application.version = "1.0";
        MoPub.IsGdprApplicable = null;
        RALVENIXGameConstants.latest_version = 2.6f;
        PromoCaching.upsellLoaded = PromotionsManager.showUpsellPopUp = PromotionsManager.isUpsellPopup = RALVENIXGameConstants.isFloating = false;
        Prime31.PlayGameServices.authenticationError = null;
        Prime31.PlayGameServices.signedIn = false;
    }
}
