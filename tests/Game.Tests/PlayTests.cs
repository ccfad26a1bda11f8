using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Playing a Style Diary level or a Style Event: the level and event lists, the opponent search,
// the Ingame scene (dressing, buying, saving, submitting, the contest timer) and the CompareScreen.
public class PlayTests : GameTest, IDisposable
{
    // The Style Events are played by a player of their own, so the server's contest results for
    // other tests' players stay as they were.
    readonly string player = Prime31.PlayGameServices.playerId;
    public PlayTests() { Prime31.PlayGameServices.playerId = "style-events-player"; }

    // Sign-in and granted permissions belong to the device, not to one test.
    public void Dispose()
    {
        Prime31.PlayGameServices.playerId = player;
        Prime31.PlayGameServices.signedIn = false;
        RALVENIXGameConstants.isSignInPopupAppeared = false;
        Prime31.EtceteraAndroid.grantedPermissions.Clear();
    }

    // Gives each unset scene reference of c (GameObjects, engine and UI components) an object of
    // its own under c, as the scene would; Text labels carry their TextLocalize. Unset arrays,
    // lists and strings become empty, as Unity's serializer leaves them.
    static T Wire<T>(T c) where T : Component
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) is UnityEngine.Object o && o) continue;
            if (f.GetValue(c) == null && f.FieldType == typeof(string)) f.SetValue(c, "");
            if (f.GetValue(c) == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            bool engine = (f.FieldType.Namespace ?? "").StartsWith("UnityEngine");
            if (f.FieldType != typeof(GameObject) && !(engine && typeof(Component).IsAssignableFrom(f.FieldType))) continue;
            var g = new GameObject(f.Name);
            g.transform.SetParent(c.transform);
            if (f.FieldType == typeof(GameObject)) { f.SetValue(c, g); continue; }
            f.SetValue(c, g.AddComponent(f.FieldType));
            if (f.FieldType == typeof(Text)) g.AddComponent<TextLocalize>();
            if (f.FieldType == typeof(Button)) g.AddComponent<Image>();
        }
        return c;
    }

    // A prefab: kept under an inactive holder, so only its copies come alive.
    static T Prefab<T>(string name) where T : Component
    {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        var g = new GameObject(name);
        g.transform.SetParent(holder.transform);
        g.AddComponent<Button>();
        return Wire(g.AddComponent<T>());
    }

    // GameDatas as the Preloader leaves it (its Start opens starFD.db), with the Style Diary list,
    // and the Preloader's buffer for downloaded pack files.
    static GameDatas Datas()
    {
        ByteBuffer.Initialize();
        var data = Host.Datas();
        Sound();
        Engine.Step();
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Scene/offlineEvents").text);
        data.xmls = doc.GetElementsByTagName("event");
        return data;
    }

    // The OfflineEventsLists scene: the Style Diary level rows.
    static OfflineEventsListsManager LevelList()
    {
        var root = new GameObject("OfflineEventsLists");
        root.SetActive(false);
        var list = root.AddComponent<OfflineEventsListsManager>();
        list.offlineLevelPrefab = Prefab<EventButtonUtility>("Level").gameObject;
        list.scroll = new GameObject("Scroller").AddComponent<ScrollerClass>();
        Wire(list);
        list.loadingPopup.SetActive(false);
        list.oopsPanel.SetActive(false);
        root.SetActive(true);
        return list;
    }

    // The Style Events state the Preloader and the main menu leave: the score map LoadDynamicData
    // keeps, the contest schedule DownloadingContent fetches from the server into
    // onlineDetails.txt with its pictures, the bundled event XML (MainMenuScript.processOnlineXml)
    // and the asset helper with its pack.
    static GameDatas OnlineDatas()
    {
        PromotionsManager.isEndScreen = false;   // come from the main menu, not from a score screen
        PlayerPrefs.SetString("json_multiplayer_score_map_data", Resources.Load<TextAsset>("MultiplayerOfflineScoreMapping").text);
        var data = Datas();
        new GameObject("AssetDownloadHelper").AddComponent<AssetDownloadHelper>();
        new GameObject("OnlineAPIHelper").AddComponent<OnlineAPIHelper>();
        DownloadingContent.onlineContestLoaded = false;
        Wire(new GameObject("DownloadingContent").AddComponent<DownloadingContent>());
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded
            && ThreadedWWWManager.instance.GetQueueWithName(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER).IsComplete));
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Scene/onlineEvents").text);
        data.OnlineXML = doc.GetElementsByTagName("event");
        return data;
    }

    // The OnlineEventsLists scene: the list of Style Event cards, shown once their header
    // pictures are in.
    static OnlineEventsListsManager EventList()
    {
        OnlineEventsListsManager.screenNumber = 1;   // opened on the Style Events, as the main menu does
        var root = new GameObject("OnlineEventsLists");
        root.SetActive(false);
        var list = root.AddComponent<OnlineEventsListsManager>();
        list.styleButtonPrefab = Prefab<StyleEventUtility>("StyleEvent").gameObject;
        list.scroll = new GameObject("Scroller").AddComponent<ScrollerClass>();
        Wire(list);
        root.SetActive(true);
        Assert.True(StepUntil(() => ThreadedWWWManager.instance.GetQueueWithName(ThreadedWWWManager.NAME_GENERAL).IsComplete
            && list.PrefabPool.Where(p => p.activeSelf).All(p => p.GetComponent<StyleEventUtility>().mySprite.sprite)));
        return list;
    }

    // The OpponentSearch scene, with its pools of bot pictures and names.
    static SearchOpponent Search()
    {
        var root = new GameObject("OpponentSearch");
        root.SetActive(false);
        var search = Wire(root.AddComponent<SearchOpponent>());
        search.botUserImagePool = new[] { Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero), Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero) };
        search.botUserNamePool = new[] { "Ava", "Bea", "Cleo" };
        search.loadingPopup.SetActive(false);
        search.btnStart.onClick.AddListener(search.CallGameplayScene);
        root.SetActive(true);
        return search;
    }

    // Picks Style Event card `card` and starts it against the found opponent: the Ingame scene is
    // then the active one. `seed` seeds the engine's Random, which picks the bot's look.
    static GameDatas StartStyleEvent(int card, int seed = 0)
    {
        var data = OnlineDatas();
        new GameObject("WebRequestHandler").AddComponent<WebRequestHandler>();
        var list = EventList();
        UnityEngine.Random.InitState(seed);
        list.PrefabPool[card].GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        var search = Search();
        Assert.True(StepUntil(() => search.btnStart.interactable));
        search.btnStart.onClick.Invoke();
        Engine.Step();
        Assert.Equal("Ingame", SceneManager.GetActiveScene().name);
        return data;
    }

    // The CompareScreen scene.
    static CompareScreen Compare()
    {
        var root = new GameObject("CompareScreen");
        root.SetActive(false);
        var compare = Wire(root.AddComponent<CompareScreen>());
        compare.playerProgressBar.maxValue = compare.botProgressBar.maxValue = 100;
        root.SetActive(true);
        return compare;
    }

    // The AssetPurchase scene, listing GameDatas.purchasableItems.
    static AssetPurchase BuyLook()
    {
        var item = Prefab<BuyBotLook>("LockedItem");
        item.selectionPatch.name = "selection";
        var root = new GameObject("AssetPurchase");
        root.SetActive(false);
        var shop = root.AddComponent<AssetPurchase>();
        shop.lockedItemPrefab = item.gameObject;
        Wire(shop);
        root.SetActive(true);
        return shop;
    }

    // The Ingame scene's objects InGameScript reads.
    static InGameScript Ingame()
    {
        var root = new GameObject("Ingame");
        root.SetActive(false);
        var game = root.AddComponent<InGameScript>();
        game.sideButtonPrefab = Prefab<CanvasOptions>("SideButton").gameObject;
        game.lowerTabPrefab = Prefab<CanvasCategory>("LowerTab").gameObject;
        game.lowerThumbPrefab = Prefab<ThumbnailScript>("Thumb").gameObject;
        game.lowerContentPanel = new GameObject("ThumbPanel", typeof(GridLayoutGroup));
        game.shiftableContainer = new GameObject("Shiftable_Container");
        game.inGameTipPanel = new GameObject("TipPanel");
        new GameObject("Brief", typeof(Animator)).transform.SetParent(game.inGameTipPanel.transform);
        game.cameraEffect = new GameObject("CameraEffect", typeof(Animator));
        new GameObject("Item").transform.SetParent(new GameObject("LowerDesignPanel").transform);
        var keeper = Wire(new GameObject("TimeKeeper").AddComponent<TimeKeeper>());
        keeper.clockTickSprites = new Sprite[4];
        keeper.submitButton.AddComponent<Button>();
        game.timeKeep = keeper;
        var store = Wire(new GameObject("IngameCoinStore").AddComponent<IngameCoinStore>());
        store.coinPackPrefab = Prefab<CoinPackHandler>("CoinPack").gameObject;
        game.ingameCoinStore = store;
        Wire(game);
        game.mainCamera.tag = "MainCamera";
        foreach (var hidden in new[] { game.previewPanel, game.sharePanel, game.perfectSnapPanel, game.timeRestylePanel, game.lockedPopUpPanel,
            game.permissionPopup, game.finishStylingPopUp, game.PurchaseCoinPopup, keeper.timeOutPopup, keeper.leavePopup, keeper.purchaseSuccessPopup })
            hidden.SetActive(false);
        root.SetActive(true);
        return game;
    }

    [Fact]
    public void StartAStyleDiaryLevel()
    {
        var data = Datas();
        RALVENIXGameConstants.GracePlay = 2;   // the grace plays Remote Config grants
        var list = LevelList();
        Engine.Steps(2);
        var levels = list.PrefabPool.Where(p => p.activeSelf).Select(p => p.GetComponent<EventButtonUtility>()).ToArray();
        Assert.Equal(new[] { "01", "02", "03" }, levels.Select(l => l.levelNo.text));

        // Offline, a level past the grace plays is blocked.
        Application.internetReachability = NetworkReachability.NotReachable;
        levels[2].clickedButton();
        Engine.Step();
        Assert.Equal("gracePlayPanel", GameMethods.activePanel);
        Assert.True(SceneManager.GetSceneByName("PopUp").isLoaded);
        Assert.DoesNotContain("Ingame", SceneManager.requested);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        levels[2].clickedButton();
        Engine.Step();
        Assert.Equal("Ingame", SceneManager.GetActiveScene().name);
        Assert.Equal(2, data.contestId);
        Assert.Equal(2, data.SinglePlayerEventID);
        Assert.Equal(new[] { "top_1", "bag_1" }, data.recommended);
        Assert.Equal(new[] { "bottoms_1" }, data.mustHave);
        Assert.Equal("backgrounds_3", RALVENIXGameConstants.bgSpt.name);
        NoExceptions();
    }

    static ThumbnailScript[] Thumbs(InGameScript game) { return game.ParentThumbPanel.GetComponentsInChildren<ThumbnailScript>(); }

    // Opens side tab `tab` and puts on the item whose thumbnail is `thumb`.
    static void Wear(InGameScript game, int tab, string thumb)
    {
        game.sidePanel.GetComponentsInChildren<CanvasOptions>()[tab].GetComponent<Button>().onClick.Invoke();
        Engine.Steps(2);
        Thumbs(game).Single(t => t.image.sprite && t.image.sprite.name == thumb).GetComponent<Button>().onClick.Invoke();
        Engine.Steps(2);
    }

    [Fact]
    public void DressTheModel()
    {
        var data = Datas();
        data.SinglePlayerEventID = 0;
        data.recommended = new[] { "top_1" };
        data.mustHave = new[] { "shoes_1" };
        var game = Ingame();
        Engine.Steps(3);

        // The level's categories become side tabs; the first tab's shop lists its items from starFD.db.
        Assert.Equal(new[] { MyGame.Category.Top, MyGame.Category.Pant, MyGame.Category.Shoes, MyGame.Category.Hair }, game.ItemCategory);
        Assert.Equal(4, game.sidePanel.GetComponentsInChildren<CanvasOptions>().Length);
        Assert.Equal(2, game.lowerTabPanel.GetComponentsInChildren<CanvasCategory>().Length);
        var top = Assert.Single(Thumbs(game));
        Assert.Equal("top_thumb_1", top.image.sprite.name);
        Assert.True(top.tagRecomnded.gameObject.activeSelf);

        top.GetComponent<Button>().onClick.Invoke();
        game.sidePanel.GetComponentsInChildren<CanvasOptions>()[2].GetComponent<Button>().onClick.Invoke();
        Engine.Steps(2);
        Assert.Equal(MyGame.Category.Shoes, data.sideCanvasSelected.getMe());
        Assert.Single(Thumbs(game)).GetComponent<Button>().onClick.Invoke();
        Engine.Steps(2);

        Assert.Equal(1, PlayerPrefs.GetInt("Event-StyleDiary-0-top"));
        Assert.Equal(1, PlayerPrefs.GetInt("Event-StyleDiary-0-shoes"));
        Assert.Equal("top_1", game.topSprite.sprite.name);
        Assert.Equal("shoes_1", game.shoesSprite.sprite.name);
        Assert.False(game.default_shoe.enabled);
        NoExceptions();
    }

    [Fact]
    public void BuyALockedItemWithCoins()
    {
        var data = Datas();
        data.SinglePlayerEventID = data.contestId = 1;
        data.recommended = data.mustHave = new string[0];
        RALVENIXGameConstants.googlePlayerId = "player-1";
        RALVENIXGameConstants.coinBalance = 50;
        var game = Ingame();
        Engine.Steps(3);
        var dress = Assert.Single(Thumbs(game));
        Assert.Equal("100", dress.coins.text);

        // Too few coins: the not-enough-coins screen offers coin packs instead of "Buy now".
        dress.GetComponent<Button>().onClick.Invoke();
        Assert.True(game.lockedPopUpPanel.activeSelf);
        Assert.False(game.buyNow.gameObject.activeSelf);
        Assert.Equal(3, game.ingameCoinStore.ingameStorePatch.GetComponentsInChildren<CoinPackHandler>().Length);

        RALVENIXGameConstants.coinBalance = 150;
        dress.GetComponent<Button>().onClick.Invoke();
        Assert.True(game.buyNow.gameObject.activeSelf);
        game.unlockSpecificItem();
        Assert.True(StepUntil(() => Received("/update_inventory").Any(r => r.Form.ContainsKey("unlock_cost"))));

        Assert.Equal(50, RALVENIXGameConstants.coinBalance);
        var sent = Received("/update_inventory").First(r => r.Form.ContainsKey("unlock_cost")).Form;
        Assert.Equal("dress_2", sent["item_id"]);
        Assert.Equal("100", sent["unlock_cost"]);
        Assert.Equal("player-1", sent["user_id"]);
        using (var db = new SQLite.SQLiteConnection(Data("starFD.db")))
            Assert.Equal("unlocked", db.Find<DressTable>("DRES_2").lockState);

        // The dress now stands under CLOSET.
        game.lowerTabPanel.GetComponentsInChildren<CanvasCategory>().Single(c => c.getMe() != MyGame.SubCategory.Shop).clickedButton();
        Engine.Step();
        Assert.Equal("dress_thumb_2", Assert.Single(Thumbs(game)).image.sprite.name);
        NoExceptions();
    }

    [Fact]
    public void SubmitAStyleDiaryLook()
    {
        var data = Datas();
        data.recommended = data.mustHave = new string[0];
        RALVENIXGameConstants.googlePlayerId = "player-1";
        var game = Ingame();
        new GameObject("ScoreCalculator").AddComponent<ScoreCalculator>();
        Engine.Steps(3);
        Wear(game, 0, "top_thumb_1");
        Wear(game, 1, "bottom_thumb_1");

        game.SendToClient();
        Assert.True(StepUntil(() => SceneManager.requested.Contains("ScoreScene")));
        Assert.True(StepUntil(() => Received("/offline_uploads/add").Any(r => r.Method == "POST")));

        // Top full marks (40), the trousers outside every tier: 40 of 100, 4 of 10 kept.
        Assert.Equal(40f, data.myCurrentScore);
        Assert.Equal(4f, PlayerPrefs.GetFloat("Score-StyleDiary-0"));
        Assert.Equal(1, PlayerPrefs.GetInt("isCracked-StyleDiary-0"));
        Assert.Equal(1, RALVENIXGameConstants.LevelsPlayed);
        Assert.True(File.Exists(Data("Profile/SinglePlayer/FD_0_4_1.png.bytes")));
        var upload = Assert.Single(Received("/offline_uploads/add"));
        Assert.Equal("POST", upload.Method);
        Assert.Equal("TOPS_001,PANT_001", upload.Query["composition"]);
        Assert.Equal("4", upload.Query["score_earned"]);
        Assert.Equal("4", upload.Query["coins_earned"]);
        Assert.NotEmpty(upload.Body);
        NoExceptions();
    }

    [Fact]
    public void PreviewSaveToGalleryAndShare()
    {
        const string storage = "android.permission.WRITE_EXTERNAL_STORAGE";
        Prime31.EtceteraAndroid.grantedPermissions.Clear();
        Prime31.EtceteraAndroid.sharedImages.Clear();
        var data = Datas();
        data.recommended = data.mustHave = new string[0];
        var game = Ingame();
        Engine.Steps(3);
        Wear(game, 0, "top_thumb_1");
        Wear(game, 1, "bottom_thumb_1");

        game.onClickPreviewButton();
        Assert.True(game.previewPanel.activeSelf);
        Assert.False(game.uiPanel.activeSelf);

        // The first save asks for the storage permission; the player allows it.
        game.onclickCameraBtn();
        Assert.True(game.permissionPopup.activeSelf);
        game.ShowNativePermissionPopup();
        Assert.Contains(storage, Prime31.EtceteraAndroid.requestedPermissions);
        Assert.Equal(1, PlayerPrefs.GetInt("CameraPermissionAdded"));
        Prime31.EtceteraAndroid.grantedPermissions.Add(storage);
        game.onclickCameraBtn();
        Assert.True(StepUntil(() => game.perfectSnapPanel.activeSelf));
        Assert.Single(Directory.GetFiles(Data("FD_Gallery"), "FD_*.png"));
        Assert.True(File.Exists(Data("Gallery/FDGallery/FD_1.png")));

        game.Share();
        Assert.True(StepUntil(() => Prime31.EtceteraAndroid.sharedImages.Count == 1));
        Assert.True(File.Exists(Prime31.EtceteraAndroid.sharedImages[0]));
        NoExceptions();
    }

    [Fact]
    public void PickAStyleEvent()
    {
        var data = OnlineDatas();
        var list = EventList();
        var cards = list.PrefabPool.Where(p => p.activeSelf).Select(p => p.GetComponent<StyleEventUtility>()).ToArray();
        Assert.Equal(new[] { "Red Carpet", "Street Style" }, cards.Select(c => c.txtEvent.text));

        // No network: the player is told so and no opponent search opens.
        Application.internetReachability = NetworkReachability.NotReachable;
        Prime31.EtceteraAndroid.alerts.Clear();
        cards[0].GetComponent<Button>().onClick.Invoke();
        Assert.Single(Prime31.EtceteraAndroid.alerts);
        Engine.Step();
        Assert.DoesNotContain("OpponentSearch", SceneManager.requested);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        cards[0].GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        Assert.Contains("OpponentSearch", SceneManager.requested);
        Assert.True(SceneManager.GetSceneByName("OpponentSearch").isLoaded);
        Assert.Equal(1, data.contestId);
        Assert.Equal(1, data.MultiplayerOfflineScoreMapId);
        Assert.Equal("no", data.isSpecialEvent);
        Assert.Equal(new[] { "dress_1" }, data.recommended);
        Assert.Equal("backgrounds_2", RALVENIXGameConstants.bgSpt.name);
        // The bot wears one of the event's nine looks from the bundled XML.
        var look = string.Join("|", data.BotLook[0].Select(t => t.label));
        Assert.Contains("<look>" + look + "</look>", Resources.Load<TextAsset>("Scene/onlineEvents").text);

        // A special event carries no offline id, and opens the search as well.
        data.specialEventData = SimpleJSON.JSON.Parse("{}");
        SceneManager.requested.Clear();
        cards[1].clickedButton(string.Empty, "Street Style", "2", 0, "yes");
        Engine.Step();
        Assert.Equal(new[] { "OpponentSearch" }, SceneManager.requested);
        NoExceptions();
    }

    [Fact]
    public void FindAnOpponentAndStartTheContest()
    {
        var data = OnlineDatas();
        var list = EventList();
        list.PrefabPool[0].GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        var search = Search();
        Engine.Step();
        Assert.Equal("Red Carpet", search.eventName.text);
        Assert.Equal("You", search.playerName.text);
        Assert.False(search.btnStart.interactable);

        // The bot pictures shuffle for about a second, then one bot is picked.
        Assert.True(StepUntil(() => search.btnStart.interactable));
        Assert.Contains(SearchOpponent.GetUserName(), search.botUserNamePool);
        Assert.Contains(SearchOpponent.GetUserImage(), search.botUserImagePool);

        Application.internetReachability = NetworkReachability.NotReachable;
        search.btnStart.onClick.Invoke();
        Engine.Step();
        Assert.DoesNotContain("Ingame", SceneManager.requested);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        search.btnStart.onClick.Invoke();
        Engine.Step();
        Assert.Equal("Ingame", SceneManager.GetActiveScene().name);
        Assert.True(UserPrefs.isLevelStarted(data.contestId));
        NoExceptions();
    }

    [Fact]
    public void SubmitAStyleEventLook()
    {
        Prime31.PlayGameServices.signedIn = false;
        RALVENIXGameConstants.isSignInPopupAppeared = false;
        var data = StartStyleEvent(1, 18);
        Assert.Equal("TOPS_2|PANT_1|HAIR_1", string.Join("|", data.BotLook[0].Select(t => t.label)));
        data.recommended = data.mustHave = new string[0];
        var game = Ingame();
        new GameObject("ScoreCalculator").AddComponent<ScoreCalculator>();
        Engine.Steps(3);
        Assert.Equal(new[] { MyGame.Category.Hair, MyGame.Category.Pant, MyGame.Category.Top }, game.ItemCategory);
        Assert.True(TimeKeeper.isTimerOn);
        Wear(game, 1, "bottom_thumb_1");
        Wear(game, 2, "top_thumb_1");

        // With time left the game offers to restyle: Restyle goes back to styling with the clock running.
        new GameObject("BackButtonScript").AddComponent<BackButtonScript>();
        new GameObject("Ingame_UIPanel");
        game.timeRestylePanel.name = "TimerRestyleAlert";
        game.hideTipPanel();
        Engine.Step(1f);
        game.SendToClient();
        Engine.Step();
        Assert.True(game.timeRestylePanel.activeSelf);
        game.onClickRestyle();
        Assert.False(game.timeRestylePanel.activeSelf);
        Assert.False(game.timeKeep.leavePopup.activeSelf);
        Assert.True(TimeKeeper.isTimerOn);

        // Offered again, the player submits anyway, not signed in.
        game.SendToClient();
        Engine.Step();
        Assert.True(game.timeRestylePanel.activeSelf);
        game.onClickSendToClient();
        Engine.Step();
        Assert.Contains("PopUp", SceneManager.requested);
        Assert.Equal("SignInPanel", GameMethods.activePanel);
        Assert.Empty(Received("/uploads/add"));

        // Signed in through Play Games, the look is scored against the bot's and sent: trousers in
        // the top tier and a top in none give 50, times 1.1 for the event; the bot's 110 is cut to 100.
        GooglePlus.SignIn();
        Engine.Step();
        game.onClickSendToClient();
        Assert.True(StepUntil(() => Received("/uploads/add").Length == 1 && SceneManager.GetActiveScene().name == "CompareScreen"));
        var upload = Received("/uploads/add")[0];
        Assert.Equal("PUT", upload.Method);
        Assert.Equal("2", upload.Query["contest_id"]);
        Assert.Equal(Prime31.PlayGameServices.playerId, upload.Query["user_id"]);
        Assert.Equal("TOPS_001|PANT_001", upload.Query["composition"]);
        Assert.Equal(55f, data.myCurrentScore, 3);
        Assert.Equal(100f, data.botScore);
        Assert.Equal("false", upload.Query["is_winner"]);
        Assert.Equal("6", upload.Query["score_earned"]);
        Assert.NotEmpty(upload.Body);
        // The first entry earns only its own achievement, not those for 10 and 100 entries.
        Assert.Equal(new[] { RALVENIXGameConstants.IFS_SUBMIT_ENTRY }, Prime31.PlayGameServices.unlockedAchievements.Where(a => a.Contains("SUBMIT")));
        NoExceptions();
    }

    [Fact]
    public void BuyExtraContestTimeThenTimeRunsOut()
    {
        StartStyleEvent(1);
        var game = Ingame();
        var keeper = game.timeKeep;
        RALVENIXGameConstants.coinBalance = 50;
        Engine.Steps(3);
        Assert.True(TimeKeeper.isTimerOn);

        // Two minutes on: time is up and extra seconds are offered for coins.
        Assert.True(Engine.StepUntil(() => keeper.timeOutPopup.activeSelf, 200, 1f));
        Assert.Equal("Get 30 seconds more for 100 Coins!", keeper.timeUpText.text);
        keeper.BuyTime();
        Assert.True(game.PurchaseCoinPopup.activeSelf);
        Assert.Equal(50, RALVENIXGameConstants.coinBalance);

        RALVENIXGameConstants.coinBalance = 150;
        keeper.BuyTime();
        Assert.Equal(50, RALVENIXGameConstants.coinBalance);
        Assert.False(keeper.timeOutPopup.activeSelf);
        keeper.removePurchaseSuccess();
        Assert.Equal(30, keeper.GetTimeRemaining());
        Engine.Steps(5, 1f);
        Assert.Equal(25, keeper.GetTimeRemaining());

        // The bought time runs out too; with no answer the contest ends unscored.
        Assert.True(Engine.StepUntil(() => SceneManager.requested.Contains("ScoreScene"), 60, 1f));
        Assert.True(RALVENIXGameConstants.showTimeUpLoseScreen);
        Assert.Equal(1, RALVENIXGameConstants.MultiplayerLevelsPlayed);
        Assert.Equal(1, PlayerPrefs.GetInt("isCracked-OnlineContest-2"));
        NoExceptions();
    }

    [Fact]
    public void LeaveTheContest()
    {
        StartStyleEvent(1);
        new GameObject("BackButtonScript").AddComponent<BackButtonScript>();
        var game = Ingame();
        var keeper = game.timeKeep;
        Engine.Steps(3);
        Assert.True(Engine.StepUntil(() => keeper.timeOutPopup.activeSelf, 200, 1f));

        keeper.DontBuyTime();
        Assert.True(keeper.leavePopup.activeSelf);
        keeper.LeaveGame();
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(MainMenuScript.doOpenStyleEvent);
        Assert.Equal(0, RALVENIXGameConstants.MultiplayerLevelsPlayed);
        NoExceptions();
    }

    [Fact]
    public void CompareWithTheBotThenTryItsLook()
    {
        var data = StartStyleEvent(1, 1);
        Assert.Equal("TOPS_1|PANT_2|HAIR_2", string.Join("|", data.BotLook[0].Select(t => t.label)));
        data.recommended = data.mustHave = new string[0];
        var game = Ingame();
        new GameObject("ScoreCalculator").AddComponent<ScoreCalculator>();
        Engine.Steps(3);
        Wear(game, 1, "bottom_thumb_1");
        Wear(game, 2, "top_thumb_1");
        GooglePlus.SignIn();
        Engine.Step();
        game.SendToClient();
        game.onClickSendToClient();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "CompareScreen"));

        // Both score 55; a tie goes to the player, who gets 10 more.
        var compare = Compare();
        Engine.Step();
        Assert.Equal("Score: 6.5/10", compare.playerScore.text);
        Assert.Equal("Score: 5.5/10", compare.botScore.text);
        Assert.False(compare.botLook.activeSelf);
        Assert.True(Engine.StepUntil(() => compare.botLook.activeSelf, 200, 1f));

        // The bot's trousers cost 100 coins; with 50 the purchase is refused.
        RALVENIXGameConstants.coinBalance = 50;
        compare.buyOpponentAssets();
        Assert.Contains("AssetPurchase", SceneManager.requested);
        var shop = BuyLook();
        Engine.Step();
        var trousers = shop.itemContainer.GetComponentsInChildren<BuyBotLook>().Single(b => b.coins.text == "100");
        trousers.GetComponent<Button>().onClick.Invoke();
        Assert.True(shop.enoughCoinPopup.activeSelf);
        Assert.False(shop.buyNowButton.activeSelf);
        Assert.True(shop.notenoughCoinText.gameObject.activeSelf);
        Assert.Equal("bottoms_2", GameDatas.currentItem);

        Assert.True(Engine.StepUntil(() => SceneManager.requested.Contains("ScoreScene"), 30, 1f));
        Assert.Equal(1, RALVENIXGameConstants.TotalMultiplayerWin);
        Assert.Equal(1, RALVENIXGameConstants.MultiplayerLevelsPlayed);
        Assert.Equal(6.5f, PlayerPrefs.GetFloat("Score-OnlineContest-2"), 3);
        Assert.Equal(50, RALVENIXGameConstants.coinBalance);
        NoExceptions();
    }
}
