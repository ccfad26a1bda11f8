/*
 * Drives the older screens by building each scene's objects by hand, calling the screens' handlers
 * and stepping the engine so Start, Update and coroutines run. Each builder creates its root
 * inactive, fills the fields, activates it and steps once, so a test starts with its screen
 * already past Start. Shared state lives in static fields and saved prefs: coins, energy, stars,
 * theme order and inventory. The constructor and Dispose clear the plugin records that would
 * otherwise carry over between tests. Assertions read prefs, statics, requested scenes, opened
 * URLs and the requests the test server recorded.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The older version's screens, through their own entries: theme selection, the store with coins and
// billing, level selection with energy, a level played to its stars, the old config and feedback.
public class LegacyTests : GameTest, IDisposable
{
    /// <summary>
    /// Opens on ThemeSelection. Because the recorded alerts, toasts and achievements are static
    /// lists, they are cleared here so each test sees only its own. Purchases fail unless a test
    /// sets succeedNextPurchase just before buying.
    /// </summary>
    public LegacyTests() : base("ThemeSelection")
    {
        EtceteraAndroid.alerts.Clear();
        EtceteraAndroid.toasts.Clear();
        PlayGameServices.unlockedAchievements.Clear();
        IAP.succeedNextPurchase = false;
    }

    /// <summary>
    /// xUnit calls this after each test. It undoes the sign-in and the owned purchases, which are
    /// static and would otherwise reach the next test's Intro restore or Play Games calls.
    /// </summary>
    public void Dispose()
    {
        PlayGameServices.signedIn = false;
        IAP.androidPurchasedItems.Clear();
    }

    /// <summary>
    /// Adds a TextLocalize beside the Text, so the screens can set a key on it. The time-up test
    /// reads that key back from the lose text.
    /// </summary>
    static Text Localized(string name) { var t = Add<Text>(name); t.gameObject.AddComponent<TextLocalize>(); return t; }
    /// <summary>
    /// Inactive panels named Panel0, Panel1 and so on, for array fields such as themeMandate,
    /// winFlavor and the energy bars.
    /// </summary>
    static GameObject[] Panels(int n) { return Enumerable.Range(0, n).Select(i => Panel("Panel" + i)).ToArray(); }
    // The older screens log no errors either.
    static new void NoExceptions() { Assert.False(Debug.logs.Any(l => l.StartsWith("Exception") || l.StartsWith("Error")), string.Join("\n", Debug.logs)); }
    /// <summary>
    /// True when the scene was asked for at any point in the test, not only last. The rating test
    /// relies on this after Store has been requested.
    /// </summary>
    static bool Asked(string scene) { return SceneManager.requested.Contains(scene); }
    /// <summary>
    /// A dropdown whose options are the given strings in order. Index 0 is the leading "Choose"
    /// entry, so a value of 1 picks the first real answer.
    /// </summary>
    static Dropdown Options(string name, params string[] options)
    {
        // Adds the options to the list the new Dropdown already has.
        var d = Add<Dropdown>(name);
        d.AddOptions(options.Select(o => new Dropdown.OptionData { text = o }).ToList());
        return d;
    }
    /// <summary>
    /// The saved theme order. The arguments 1, 1 give the value read when no order has been saved
    /// yet.
    /// </summary>
    static int[] Order() { return PlayerPrefsX.GetIntArray("ThemeOrder", 1, 1); }

    // The level XML GameData parses in its Start (the scene gives it levels.xml as ta).
    static void LevelXml()
    {
        // Built inactive so the TextAsset is assigned before GameData wakes; the Step then lets
        // its Start parse the levels.
        var root = Panel("GameData");
        root.AddComponent<GameData>().ta = Resources.Load<TextAsset>("Scene/levels");
        root.SetActive(true);
        Engine.Step();
    }

    // The ThemeSelection scene's objects that its Awake, Start, Update and handlers touch.
    static ThemeSelection Themes()
    {
        // A bare object with this name exists before the screen activates; it is not placed under
        // the screen's root.
        new GameObject("GridViewContainer");
        var root = Panel("Theme Selection UI");
        var ts = root.AddComponent<ThemeSelection>();
        ts.purchaseVal1 = Add<Text>("PurchaseVal1");
        ts.purchaseVal2 = Add<Text>("PurchaseVal2");
        ts.purchaseBtn1 = Panel("PurchaseBtn1");
        ts.purchaseBtn2 = Panel("PurchaseBtn2");
        ts.rateBtn = Panel("RateBtn");
        ts.freecoins = Panel("FreeCoins");
        ts.storyScreen = Panel("StoryIntro");
        ts.judgeScreen = Panel("JudgeIntro");
        ts.optionMenu = Panel("OptionsPanel");
        ts.feedback = Panel("Feedback");
        ts.exitPopUp = Panel("ExitPopUp");
        ts.updatePopup = Panel("UpdatePopup");
        ts.permissionPopup = Panel("PermissionPopup");
        ts.googleBtn = Add<Image>("GoogleBtn");
        ts.totalStars = Add<Text>("TotalStars");
        ts.totalCoins = Add<Text>("TotalCoins");
        ts.judgeIcon = Add<Image>("JudgeIcon");
        ts.ThemeLockedPopup = Panel("ThemeLockedPopup");
        ts.themeUnlockable = Panel("ThemeUnlockable");
        ts.themeNotUnlockable = Panel("ThemeNotUnlockable");
        ts.sequenceUnlockable = Panel("SequenceUnlockable");
        ts.themeLockedStarsNeededText = Add<Text>("StarsNeeded");
        // Activating the root runs Awake with every field set. The following step runs Start and
        // the first Update.
        root.SetActive(true);
        Engine.Step();
        return ts;
    }

    // The Store scene's objects StoreUI's Start, Update and handlers touch, with the persistent AudioManager.
    static StoreUI Store()
    {
        // The persistent AudioManager gets its own AudioSource and a BGM child with another
        // AudioSource before its component is added.
        var audio = new GameObject("AudioManager");
        audio.AddComponent<AudioSource>();
        new GameObject("BGM", typeof(AudioSource)).transform.SetParent(audio.transform);
        audio.AddComponent<AudioManager>();
        var root = Panel("Store UI");
        var s = root.AddComponent<StoreUI>();
        // The remove-ads, ads popup and unlock-all objects start active, so the store's Start can
        // show or hide them.
        s.removeAdsBtn = Panel("RemoveAdsBtn", true);
        s.removeAdsBtn1 = Panel("RemoveAdsBtn1", true);
        s.adsPopup = Panel("AdsPopup", true);
        s.adsPopup.AddComponent<Animator>();
        s.unlockAllBtn = Panel("UnlockAllBtn", true);
        s.unlockAllBtn.AddComponent<Button>();
        s.ratePanel = Panel("RatePanel");
        s.unlockAll = Panel("GetAllPanel");
        // Empty price and purchase label arrays, so any loops over them do nothing.
        s.prices = s.prices2 = s.purchase = new Text[0];
        s.scrollpanels = Panels(2);
        s.themeMandate = Panels(7);
        s.coinText = Add<Text>("CoinText");
        s.removeads = Add<Text>("RemoveAdsCoins");
        root.SetActive(true);
        Engine.Step();
        return s;
    }

    // The LevelSelection scene's objects, with the energy bar (EnergyUpdate) and EnergyHandler beside it.
    static LevelSelection Levels(out EnergyUpdate bar)
    {
        // EnergyHandler sits outside the screen's root and is active from the start. EnergyCount
        // is read and changed through its static state.
        Add<EnergyHandler>("EnergyHandler");
        var root = Panel("Level Selection UI");
        var ls = root.AddComponent<LevelSelection>();
        ls.cost1 = Add<Text>("Cost1");
        ls.cost2 = Add<Text>("Cost2");
        ls.bg = Add<Image>("Bg");
        ls.levels = Add<CanvasGroup>("Levels");
        ls.backBtn = Panel("BackBtn");
        ls.star = Panel("Star");
        ls.themeText = Add<Text>("ThemeText");
        ls.themeIntros = Panels(10);
        ls.themeIntroTitle = Add<Image>("ThemeIntroTitle");
        ls.themeIntroText = Localized("ThemeIntroText");
        ls.themeIntro = Panel("ThemeIntro");
        ls.totalStars = Add<Text>("TotalStars");
        ls.totalCoins = Add<Text>("TotalCoins");
        ls.totalCoinsOnPopup = Add<Text>("TotalCoinsOnPopup");
        ls.insufficientCoinsPopup = Panel("InsufficientCoinsPopup");
        ls.energyNotFullPopup = Panel("EnergyNotFull");
        // The energy bar shares the screen's root, so it wakes in the same SetActive call. Each of
        // its ten bars carries an Animator.
        bar = root.AddComponent<EnergyUpdate>();
        bar.bars = Panels(10);
        foreach (var b in bar.bars) b.AddComponent<Animator>();
        bar.energyTimer = Add<Text>("EnergyTimer");
        bar.energyButton = Add<Button>("EnergyButton");
        root.SetActive(true);
        Engine.Step();
        return ls;
    }

    // The Gameplay scene's objects: Level UI and its panels, the wardrobe (SelectionScript, PopulateMenu),
    // the timer, the welcome panel and the end panel with its flavour text.
    static LevelUI Gameplay(out PopulateMenu menu)
    {
        // Level UI is active as soon as it is added. The panels it shows and hides are separate
        // inactive objects, except the models and judges panels, which start shown.
        var lui = Add<LevelUI>("Level UI");
        lui.tutorialPopup = Panel("TutorialPopup");
        lui.wardrobe = Panel("Wardrobe");
        lui.modelsPanel = Panel("ModelsPanel", true);
        lui.judgesPanel = Panel("JudgesPanel", true);
        lui.endPanel = Panel("EndPanel");
        lui.endPanel1 = Panel("EndPanel1");
        lui.endPanel2 = Panel("EndPanel2");
        lui.doneBtn = Add<Button>("DoneBtn");
        // The Done button starts off, so the dressing test can see that choosing an item enables
        // it.
        lui.doneBtn.interactable = false;
        lui.popup = Panel("Popup");
        lui.timer = Add<TimerScript>("Timer");
        lui.timer.t = Add<Text>("TimerText");

        var ss = Add<ScrollRect>("Wardrobe Items").gameObject.AddComponent<SelectionScript>();
        ss.lui = lui;
        // Twenty item slots. The dressing test expects the dress to land in slot 7.
        ss.slots = Enumerable.Range(0, 20).Select(i => Add<RawImage>("Slot" + i)).ToArray();
        ss.pe = Add<ParticleEmitter>("Sparkles");
        ss.slider = Add<SliderScript>("HueSlider");
        ss.slider.s = Add<Slider>("Slider");

        var root = Panel("Items");
        menu = root.AddComponent<PopulateMenu>();
        menu.ss = ss;
        menu.lui = lui;
        // The template for each wardrobe entry. Every listed item gets a RawImage for its icon and
        // a Button the tests invoke.
        menu.itemPrefab = new GameObject("Item", typeof(RawImage), typeof(Button));
        menu.fillButtons = Enumerable.Range(0, 7).Select(i => Add<Animator>("Fill" + i)).ToArray();
        menu.buttons = Panels(7);
        menu.arrow = new GameObject("Arrow").transform;
        menu.girlAnim = Add<Animator>("Girl");
        root.SetActive(true);

        var welcome = Panel("WelcomePanel");
        var w = welcome.AddComponent<WelcomeScript>();
        w.NormThemeText = Localized("NormThemeText");
        w.welcomeText = Localized("WelcomeText");
        w.themeName = Localized("ThemeName");
        w.themeDescription = Localized("ThemeDescription");
        w.noOfGirls = Add<Text>("NoOfGirls");
        w.noOfGirlsChallenge = Add<Text>("NoOfGirlsChallenge");
        w.timePerModel = Add<Text>("TimePerModel");
        w.themesTitle = Add<Text>("ThemesTitle");
        w.themesTitle2 = Add<Text>("ThemesTitle2");
        w.challengeTitle = Add<Text>("ChallengeTitle");
        w.themes = Add<Text>("Themes");
        w.levelNos = new Sprite[5];
        w.levelNo = Add<Image>("LevelNo");
        w.levelNoChallenge = Add<Image>("LevelNoChallenge");
        w.judgeLogo = Add<Image>("JudgeLogo");
        w.judgeLogoChallenge = Add<Image>("JudgeLogoChallenge");
        w.panel = Panel("NormalPanel", true);
        w.ChallengePanel = Panel("ChallengePanel");
        welcome.SetActive(true);

        // Added to the end panel itself, so the tests find it with endPanel.GetComponent.
        var end = lui.endPanel.AddComponent<EndFlavorText>();
        end.lui = lui;
        end.loseText = Localized("LoseText");
        end.coinText = Add<Text>("EndCoins");
        end.winText = Add<Image>("WinText");
        end.timeBonusImg = Add<Image>("TimeBonus");
        end.winFlavor = Panels(6);
        // One step runs the Start of every component built above before the test drives the level.
        Engine.Step();
        return lui;
    }

    [Fact]
    public void IntroRestoresOwnedPurchasesAndContinuesToThemeSelection()
    {
        IAP.androidPurchasedItems.Clear();
        // Two products the player already owns. Restoring them during the Intro's startup sets
        // AdsRemoved and GotAll and writes the full theme order.
        IAP.androidPurchasedItems.Add(new GooglePurchase { productId = GameData.purchaseIDs[4] });
        IAP.androidPurchasedItems.Add(new GooglePurchase { productId = GameData.purchaseIDs[5] });
        var intro = Intro();
        // Three frames give Intro's Start and the billing callbacks time to run before the prefs
        // are read.
        Engine.Steps(3);

        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
        Assert.Equal(1, PlayerPrefs.GetInt("GotAll"));
        Assert.Equal(GameData.themeUnlockFlow, Order());
        Assert.True(GameData.isBillingSupported);

        intro.Continue();
        Assert.Equal(new[] { "ThemeSelection" }, SceneManager.requested);
        NoExceptions();
    }

    [Fact]
    public void ThemeUnlocksWithStarsAndRecordsAchievements()
    {
        Add<PlayServiceHelper>("PlayServiceHelper");
        PlayGameServices.authenticate();
        // Saves the first nine themes of the unlock flow as open. Theme 2 is still locked, and the
        // stars needed read from costProgression[9].
        PlayerPrefsX.SetIntArray("ThemeOrder", GameData.themeUnlockFlow.Take(9).ToArray());
        var ts = Themes();

        ts.ChooseTheme(2);
        Assert.True(ts.themeNotUnlockable.activeSelf);
        Assert.Equal(GameData.costProgression[9].ToString(), ts.themeLockedStarsNeededText.text);

        // Three stars on each of five levels in nine themes gives 135 stars, which the second
        // ChooseTheme accepts.
        for (int t = 1; t <= 9; t++)
            for (int l = 1; l <= 5; l++) PlayerPrefs.SetInt("Stars" + t + l, 3);
        ts.ChooseTheme(2);
        Assert.True(StepUntil(() => Asked("LevelSelection")));

        Assert.Equal(GameData.themeUnlockFlow, Order());
        Assert.Equal(2, PlayerPrefs.GetInt("LastThemeNum"));
        Assert.Contains("YOUR_ACHIEVEMENT_ID_FASHION_UNIVERSE", PlayGameServices.unlockedAchievements);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_STYLE_WHIZKID", PlayGameServices.unlockedAchievements);
        Assert.Equal(1, PlayerPrefs.GetInt("Choice Couture!"));
        NoExceptions();
    }

    [Fact]
    public void RatingUnlocksAThemeAndGrantsTheRatingCoins()
    {
        var ts = Themes();
        int coins = CoinHandler.CoinCount;
        // Theme 10 is locked and not open to stars, so the locked popup shows.
        ts.ChooseTheme(10);
        Assert.True(ts.ThemeLockedPopup.activeSelf);

        // Rating opens the store page, appends 10 to the theme order, grants rate_us_coins and
        // closes the popup.
        ts.rateUs();
        Assert.Contains("market://details?id=com.example.fashiondiva", Application.openedURLs);
        Assert.Equal(new[] { 1, 10 }, Order());
        Assert.Equal(coins + GameData.rate_us_coins, CoinHandler.CoinCount);
        Assert.False(ts.ThemeLockedPopup.activeSelf);

        ts.Store(1);
        Assert.True(Asked("Store"));
        var store = Store();
        // The store's rating offer adds theme 8 and a second rate_us_coins grant, and opens the
        // store page again for two URLs in total.
        store.incentivisedrating(0);
        Assert.Equal(new[] { 1, 10, 8 }, Order());
        Assert.Equal(coins + 2 * GameData.rate_us_coins, CoinHandler.CoinCount);
        Assert.Equal(2, Application.openedURLs.Count);
        Engine.Step();
        NoExceptions();
    }

    [Fact]
    public void StoreBuysCoinsRemoveAdsAndGetAllThroughBilling()
    {
        StoreUI.allAdvantages = new int[3];  // as IntroductionUI.Start leaves it
        GameData.isBillingSupported = true;  // as IAP.init's billingSupportedEvent leaves it
        var store = Store();
        int coins = CoinHandler.CoinCount;

        // succeedNextPurchase is false here, so this purchase fails: the failure alert shows and
        // the coins stay unchanged.
        store.BuyCoins(2);
        Engine.Steps(2);
        Assert.Equal("Purchase Failed!", EtceteraAndroid.alerts.Last()[0]);
        Assert.Equal(coins, CoinHandler.CoinCount);
        Assert.False(Asked("ThemeSelection"));

        // Each purchase needs the flag set again before it, as one flag covers only the next
        // purchase.
        IAP.succeedNextPurchase = true;
        store.BuyCoins(1);
        IAP.succeedNextPurchase = true;
        store.RemoveAdsWithPurchase();
        IAP.succeedNextPurchase = true;
        store.purchaseGetAll();
        Engine.Steps(2);

        string[] ids = GameData.purchaseIDs;
        // The last four billing requests, in the order the three calls made them. The get-all call
        // is the one that can account for the final two.
        Assert.Equal(new[] { ids[1], ids[0], ids[4], ids[5] }, IAP.purchaseRequests.TakeLast(4));
        // Coins rise by PurchaseVal[0] plus 5000. GotAll also shows in the 30 time boosters and
        // the full theme order.
        Assert.Equal(coins + YoyoImageCache.PurchaseVal[0] + 5000, CoinHandler.CoinCount);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
        Assert.Equal(1, PlayerPrefs.GetInt("GotAll"));
        Assert.Equal(30, InventoryHandler.TimeBoosterCount);
        Assert.Equal(GameData.themeUnlockFlow, Order());
        Assert.True(Asked("ThemeSelection"));
        NoExceptions();
    }

    [Fact]
    public void StoreSpendsCoinsAndRefusesWithoutThem()
    {
        StoreUI.allAdvantages = new int[3];  // as IntroductionUI.Start leaves it
        var store = Store();
        // Starting from 6100 coins, the four purchases below spend 6050 and leave 50.
        CoinHandler.CoinCount = 6100;

        store.BuyPowerups(1);
        store.BuyColor(1);
        store.BuyBundle(2);
        store.RemoveAdsWithCoins();
        Assert.Equal(50, CoinHandler.CoinCount);
        Assert.Equal(new[] { 10, 5, 5 }, new[] { InventoryHandler.TimeBoosterCount, InventoryHandler.ColorBoosterCount, InventoryHandler.EnergyBoosterCount });
        Assert.Equal(GameData.themeUnlockFlow, Order());
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));

        // A bundle that costs more than the 50 left is refused: coins, boosters and the coin label
        // stay as they were.
        store.BuyBundle(3);
        Assert.Equal(50, CoinHandler.CoinCount);
        Assert.Equal(new[] { 10, 5, 5 }, new[] { InventoryHandler.TimeBoosterCount, InventoryHandler.ColorBoosterCount, InventoryHandler.EnergyBoosterCount });
        Assert.Equal("50", store.coinText.text);
        Engine.Step();
        NoExceptions();
    }

    [Fact]
    public void LevelIsPlayedForEnergyAndEnergyIsBoughtWithCoins()
    {
        LevelXml();
        LevelData.themeNumber = 1;
        var ls = Levels(out EnergyUpdate bar);
        // The level button of the scene: the energy bar pays the level's cost, the screen starts the level.
        var level = Add<Button>("Level1");
        // The listeners run in the order added: the energy bar takes the level's cost first, then
        // the screen starts level 1.
        level.onClick.AddListener(bar.ReduceEnergy);
        level.onClick.AddListener(() => ls.Level(1));

        level.onClick.Invoke();
        Assert.True(StepUntil(() => Asked("Gameplay")));
        // Energy starts from 10, so the level's energy cost is subtracted from 10.
        Assert.Equal(10 - LevelData.getLevelEnergyCost(), EnergyHandler.EnergyCount);
        Assert.Equal(InventoryHandler.LevelTime[0], LevelData.time);
        Assert.Equal(1, LevelData.levelDresses.GetItemByID(1).theme);
        Assert.Equal(1, PlayerPrefs.GetInt("gamePlayCount"));

        Engine.Step();
        SceneManager.requested.Clear();
        // With no energy, the second screen's BuyEnergy(1) pays exactly Energy1Cost, leaving 20
        // coins. It adds 5 energy and still goes on to Gameplay.
        EnergyHandler.EnergyCount = 0;
        ls = Levels(out bar);
        CoinHandler.CoinCount = InventoryHandler.Energy1Cost + 20;
        ls.BuyEnergy(1);
        Assert.Equal(5, EnergyHandler.EnergyCount);
        Assert.Equal(20, CoinHandler.CoinCount);
        Assert.True(StepUntil(() => Asked("Gameplay")));
        NoExceptions();
    }

    [Fact]
    public void EnergyComesBackOneAtATimeOnTheTimer()
    {
        EnergyHandler.EnergyCount = 4;
        // The last refill is stamped five seconds more than one full interval ago, so exactly one
        // unit is due at 4 energy.
        PlayerPrefsX.SetLong("LastEnergy", DateTime.Now.AddSeconds(-GameData.energy_timer_value - 5).ToBinary());
        Levels(out EnergyUpdate bar);
        Engine.Steps(2);

        // Past energy_timer_value one energy comes back and the timer restarts its countdown.
        Assert.True(DateTime.Now - DateTime.FromBinary(PlayerPrefsX.GetLong("LastEnergy", 0)) < TimeSpan.FromSeconds(5));
        Assert.Equal(5, EnergyHandler.EnergyCount);
        // After 31 more frames the countdown still shows the whole interval, formatted as minutes
        // : seconds. For example, 300 seconds reads "05 : 00".
        Engine.Steps(31);
        int left = GameData.energy_timer_value;
        Assert.Equal((left / 60).ToString("00") + " : " + (left % 60).ToString("00"), bar.energyTimer.text);
        NoExceptions();
    }

    [Fact]
    public void LevelIsDressedFromTheLevelXmlAndEndsWithStars()
    {
        LevelXml();
        LevelData.themeNumber = 1;
        // Sets the level's time, dresses and cost the way LevelSelection.Level does, since this
        // test skips that screen.
        LevelData.SetLevelConstants(1);  // as LevelSelection.Level leaves it
        var lui = Gameplay(out PopulateMenu menu);
        Assert.Equal(LevelData.time.ToString(), lui.timer.t.text);
        Assert.False(lui.doneBtn.interactable);

        // FashionStart fills the menu. For this level it holds exactly one dress.
        lui.FashionStart();
        var dress = Assert.Single(menu.listOfButtons);
        dress.GetComponent<Button>().onClick.Invoke();
        // Choosing the dress sets element 1 on clothing slot 7 and that slot's texture, which
        // enables Done.
        Assert.Equal(1, lui.girlToClothe.clothes[7].element);
        Assert.NotNull(menu.ss.slots[7].texture);
        Assert.True(lui.doneBtn.interactable);
        // The level's hair, eyes and lips are worn too.
        foreach (int m in new[] { 2, 0, 1 })
        {
            // Menus 2, 0 and 1 are hair, eyes and lips. In each, the first entry is chosen, so
            // four clothing types end up worn.
            menu.LoadMenu(m);
            menu.listOfButtons[0].GetComponent<Button>().onClick.Invoke();
        }
        Assert.Equal(new[] { "dresses", "hair", "eyes", "lips" }.OrderBy(t => t), lui.girlToClothe.clothes.Where(c => c.element != -1).Select(c => c.type).OrderBy(t => t));

        // Results scores the dressed model at 10. Final then saves five stars under Stars11, theme
        // 1 level 1, and shows the end panel.
        lui.Results();
        Assert.Equal(10, lui.girlToClothe.score);
        lui.Final();
        Engine.Step();
        Assert.Equal(5, PlayerPrefs.GetInt("Stars11"));
        Assert.Equal(5, StarHandler.StarCount);
        Assert.True(lui.endPanel.activeSelf);
        Assert.True(lui.endPanel.GetComponent<EndFlavorText>().winFlavor[4].activeSelf);
        NoExceptions();
    }

    // Time runs out: the extra-time popup shows, and turning it down loses the level.
    [Fact]
    public void LevelTimeUpOffersTimeAndDecliningLoses()
    {
        LevelXml();
        LevelData.themeNumber = 1;
        LevelData.SetLevelConstants(1);
        var lui = Gameplay(out PopulateMenu menu);
        lui.FashionStart();
        // Steps one second per frame, with a margin of five frames past the level time, until the
        // extra-time popup opens. popupType 0 marks that popup.
        Assert.True(Engine.StepUntil(() => lui.popup.activeSelf, LevelData.time + 5, 1f));
        Assert.Equal(0, lui.popupType);

        // Declining ends the level as lost with wasTimeDeclined set. The lose text then carries
        // one of two failure keys.
        lui.declinePopup();
        Engine.Step();
        Assert.True(lui.levelLost && lui.endPanel.activeSelf && LevelUI.wasTimeDeclined);
        Assert.Contains(lui.endPanel.GetComponent<EndFlavorText>().loseText.GetComponent<TextLocalize>().key, new[] { "LEVEL_FAILED_TRY_TIME", "LEVEL_FAILED_TRY_POWERUP" });
        NoExceptions();
    }

    [Fact]
    public void OldConfigComesFromGamesInit()
    {
        // YoyoImageCache alone fetches the old config. The server sees two requests to games/init,
        // and the test waits for the third promo, the prices and the first image file.
        Add<YoyoImageCache>("YoyoImageCache");
        string promo = Data("yoyoImg_0.yoyo");
        Assert.True(StepUntil(() => YoyoImageCache.image3loaded && PlayerPrefs.HasKey("PurchaseVal") && File.Exists(promo)));

        Assert.Equal(2, Received("/games/init").Length);
        // The values the server's init answer sets for unlock costs, energy costs, level times,
        // energy price, refill timer, rating coins and starting coins.
        Assert.Equal(new[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 }, InventoryHandler.UnlockCosts);
        Assert.Equal(new[] { 1, 1, 2, 2, 2, 3, 3 }, LevelData.energyCosts);
        Assert.Equal(30, InventoryHandler.LevelTime.Length);
        Assert.Equal(100, InventoryHandler.Energy1Cost);
        Assert.Equal(300, GameData.energy_timer_value);
        Assert.Equal(100, GameData.rate_us_coins);
        Assert.Equal(500, PlayerPrefs.GetInt("InitialCoins"));
        Assert.EndsWith("/store/game_3", YoyoImageCache.clickURL3);
        Assert.EndsWith("/images/game_1.png", PlayerPrefs.GetString("yoyo_image_url0"));
        NoExceptions();
    }

    [Fact]
    public void OldFeedbackFormPostsToTheFeedbackUrl()
    {
        var ts = Themes();
        var form = Panel("Feedback");
        form.AddComponent<Animator>();
        var fb = form.AddComponent<FeedbackScript>();
        fb.feedbackText = Add<InputField>("FeedbackText");
        fb.submit = Add<Button>("Submit");
        fb.submit.onClick.AddListener(fb.feedback);
        fb.txtAge = Add<Text>("TxtAge");
        fb.txtGender = Add<Text>("TxtGender");
        fb.gender = Options("Gender", "Choose", "Female", "Male");
        fb.age = Options("Age", "Choose", "Below 13", "13-17", "17-21", "Above 21");
        // The feedback panel is handed to the theme screen, and its Feedback handler opens it.
        ts.feedback = form;
        ts.Feedback();
        Engine.Step();

        // Text that is only spaces keeps Submit disabled; real text enables it after a few frames.
        fb.feedbackText.text = "   ";
        fb.textFieldUpdation();
        Engine.Steps(3);
        Assert.False(fb.submit.interactable);
        fb.feedbackText.text = "More themes please";
        fb.textFieldUpdation();
        Engine.Steps(3);
        Assert.True(fb.submit.interactable);

        // Gender 1 and age 3 select "Female" and "17-21", which post as "F" and "17-21". The email
        // is "---" because the form asks for none.
        fb.gender.value = 1;
        fb.age.value = 3;
        fb.submit.onClick.Invoke();
        Assert.True(StepUntil(() => EtceteraAndroid.toasts.Contains("Thanks for the feedback!")));
        Assert.Equal(new[] { "Sending...", "Thanks for the feedback!" }, EtceteraAndroid.toasts);
        var post = Assert.Single(Received("/feedback/submit"));
        Assert.Equal("POST", post.Method);
        Assert.Equal("More themes please", post.Form["feedback"]);
        Assert.Equal(new[] { "F", "17-21", "---", "fashion_diva_android", "2.2" }, new[] { post.Form["gender"], post.Form["age_group"], post.Form["email_id"], post.Form["game_id"], post.Form["v"] });
        // The form closes once the post has been answered.
        Assert.True(StepUntil(() => !form.activeSelf));
        NoExceptions();
    }

    // The other older form fills its own choices and posts under its own game id.
    [Fact]
    public void OtherOldFeedbackFormPostsToTheFeedbackUrl()
    {
        var form = Panel("Feedback");
        var fb = form.AddComponent<Feedback>();
        fb.feedbackText = Add<InputField>("FeedbackText");
        fb.submitButton = Add<Button>("Submit");
        fb.gender = Add<Dropdown>("Gender");
        fb.age = Add<Dropdown>("Age");
        // Each dropdown gets a Text child named Label, for the Feedback component to use.
        Add<Text>("Label", fb.gender.transform);
        Add<Text>("Label", fb.age.transform);
        form.SetActive(true);
        Engine.Step();

        fb.feedbackText.text = "Longer levels";
        // Values 2 and 4 index into the choices this form fills itself, and post as "M" and
        // "Above21".
        fb.gender.value = 2;
        fb.age.value = 4;
        fb.feedback();
        Assert.True(StepUntil(() => EtceteraAndroid.toasts.Contains("Your Feedback was submitted.")));
        var post = Assert.Single(Received("/feedback/submit"));
        Assert.Equal(new[] { "Longer levels", "M", "Above21", "ifs_android" }, new[] { post.Form["feedback"], post.Form["gender"], post.Form["age_group"], post.Form["game_id"] });
        NoExceptions();
    }

    [Fact]
    public void ThemeSelectionButtonsOpenTheirScenesAndPages()
    {
        LevelXml();
        Add<PlayServiceHelper>("PlayServiceHelper");
        // With this pref set beforehand, Achievements ends with exactly one achievement unlocked.
        PlayerPrefs.SetInt("Fashion Freeze!", 1);
        var ts = Themes();

        // Six handlers called in a row: two request scenes, three open pages in the order called,
        // and the last signs in to Play Games.
        ts.Tutorial();
        ts.Store(1);
        ts.updateGame();
        ts.PP();
        ts.MoreGames();
        ts.Achievements();

        Assert.Equal(new[] { "Gameplay", "Store" }, SceneManager.requested);
        Assert.True(LevelData.fromTutorial);
        Assert.Equal(new[] { GameData.UpdateGameUrl, "http://www.publisher.example/corporate/privacy-policy-mobile.asp",
            "http://www.moregames.example/?utm_source=game&utm_medium=fashion_diva_android&utm_campaign=android_more_games" }, Application.openedURLs);
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_01" }, PlayGameServices.unlockedAchievements);
        Engine.Step();
        NoExceptions();
    }
}
