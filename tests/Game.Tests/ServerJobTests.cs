/*
 * Seeds the test server over HTTP, with Submit for entries and Register for players, then runs the
 * boot helpers until the vote data is on disk. Each test then walks the online scenes: it requests
 * a scene, builds that scene's components by hand with the fields they read, and steps the engine
 * until files appear under Data or requests reach the host. MainMenu must run before
 * OnlineEventsLists, which copies the card prefabs from MainMenuScript.instance; Lists does both
 * in that order after Boot. Results are checked on the built objects, GameDatas.instance, the
 * static constants and what the host recorded through Received.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The jobs that talk to the game's server: the vote and winner lists, the Winner and Voting scenes,
// the profile, the Loading scene and signing in from the PopUp.
public class ServerJobTests : GameTest, System.IDisposable
{
    // The session state these jobs leave behind, put back for the tests that follow.
    public void Dispose()
    {
        // Tests that call SignedIn or sign in through the PopUp leave these set, so the next test
        // starts from these signed-out values.
        PlayGameServices.signedIn = false;
        PlayGameServices.playerId = "local-player";
        PlayGameServices.playerName = "Player";
        PlayGameServices.avatarUrl = "";
        // The chained assignment clears all three flags at once.
        RALVENIXGameConstants.showVoteWinPanel = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.openProfile = false;
    }

    static Text Label(string name, Transform parent = null) { return Add<Text>(name, parent); }

    // An entry as the contest submission sends it: PUT uploads/add with a 600x875 PNG.
    static void Submit(string contest, string user, float score)
    {
        byte[] png = new Texture2D(600, 875).EncodeToPNG();
        // Entry fields go in the query string and the image in the body, so Submit("1", "j20",
        // 9.5f) names the image j20_1 for contest 1. Result blocks until the reply arrives, and
        // EnsureSuccessStatusCode throws on a failing status, so a rejected seed fails the test
        // here.
        using (var http = new HttpClient())
            http.PutAsync(Host.baseUrl + "/uploads/add?image_name=" + user + "_" + contest + "&destination=upload&contest_id=" + contest + "&user_id=" + user + "&score_earned=" + score, new ByteArrayContent(png)).Result.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// This marks the session signed in and sets the id and name the game reads, the name being
    /// "Player " plus the id; PlayGameServices.playerId is left unchanged.
    /// </summary>
    static void SignedIn(string id)
    {
        PlayGameServices.signedIn = true;
        RALVENIXGameConstants.googlePlayerId = id;
        RALVENIXGameConstants.googlePlayerName = "Player " + id;
    }

    static GameObject Go(string name) { return new GameObject(name); }

    // The MainMenu scene the lists are opened from, with the fields its Awake touches. Loading the
    // next scene destroys it; its static instance stays, as in the player.
    static MainMenuScript MainMenu()
    {
        var go = Go("MainMenu");
        // Components added to an inactive object do not wake until SetActive(true) at the end, so
        // Awake sees every field filled.
        go.SetActive(false);
        var menu = go.AddComponent<MainMenuScript>();
        menu.totalCoinsEvents = Label("CoinsEvents");
        menu.totalCoinMainMenu = Label("CoinsMenu");
        menu.btnOnline = Add<RectTransform>("Online").gameObject;
        menu.btnOffline = Add<RectTransform>("Offline").gameObject;
        menu.modeSceneImageHandler = Add<ModeSceneImageHandler>("Modes");
        menu.modeSceneImageHandler.singlePlayer = Add<Image>("Single");
        menu.modeSceneImageHandler.multiPlayer = Add<Image>("Multi");
        // Both sprite fields share one two-slot array.
        menu.modeSceneImageHandler.singlePlayerImage = menu.modeSceneImageHandler.MultiplayerImage = new Sprite[2];
        menu.offlineLockpatch = Go("OfflineLock"); menu.offlineUnlockpatch = Go("OfflineUnlock");
        menu.onlineLockpatch = Go("OnlineLock"); menu.onlineUnlockpatch = Go("OnlineUnlock");
        menu.voteLockPatch = Go("VoteLock"); menu.voteUnlockPatch = Go("VoteUnlock");
        menu.winLockPatch = Go("WinLock"); menu.winUnlockPatch = Go("WinUnlock");
        menu.permissionPopup = Go("Permission");
        menu.permissionPopup.SetActive(false);
        menu.IAPUpsellYOYO = Go("Upsell");
        menu.playServicesButton = Add<Image>("PlayServices");
        // The card prefabs live on the menu because OnlineEventsLists takes them from
        // MainMenuScript.instance after this scene is gone.
        menu.voteButtonPrefab = VoteCard();
        menu.winnerButtonPrefab = WinnerCard();
        go.SetActive(true);
        return menu;
    }

    // A prefab is an asset: it outlives the scenes and runs nothing until instantiated.
    static GameObject Prefab(GameObject go)
    {
        // The holder is inactive and kept across scene loads. Under it the card is inactive in the
        // hierarchy, so its scripts never run, while its own activeSelf stays true for the copies
        // made from it.
        var asset = Go(go.name + " asset");
        asset.SetActive(false);
        Object.DontDestroyOnLoad(asset);
        go.transform.SetParent(asset.transform);
        return go;
    }

    static GameObject VoteCard()
    {
        var card = Add<Button>("VoteCard").gameObject;
        card.AddComponent<RectTransform>();
        var v = card.AddComponent<VoteButtonUtility>();
        // Each field gets a child of the card, so every copy carries its own header and labels.
        v.eventHeader = Add<Image>("Header", card.transform);
        v.eventText = Label("Event", card.transform);
        v.timeText = Label("Time", card.transform);
        v.imageAvailable = Label("Images", card.transform);
        v.loadingText = Label("Loading", card.transform);
        v.txtDescription = Label("Description", card.transform);
        return Prefab(card);
    }

    static GameObject WinnerCard()
    {
        var card = Add<Button>("WinnerCard").gameObject;
        card.AddComponent<RectTransform>();
        var w = card.AddComponent<WinnerButtonUtility>();
        w.eventHeader = Add<Image>("Header", card.transform);
        w.rankPatch = Go("RankPatch");
        w.rankPatch.transform.SetParent(card.transform);
        w.eventNameText = Label("Event", card.transform);
        // The rank label sits under rankPatch, so hiding the patch hides the rank as well.
        w.rankText = Label("Rank", w.rankPatch.transform);
        w.loadingText = Label("Loading", card.transform);
        return Prefab(card);
    }

    // The OnlineEventsLists scene: the list manager with its scroller, headers and card prefabs.
    static OnlineEventsListsManager OnlineEventsLists(int screen)
    {
        // This static is set before the manager wakes; in these tests 2 lists the vote cards and 3
        // the past-winner cards, both placed under contentHolderWinner.
        OnlineEventsListsManager.screenNumber = screen;
        var scroll = Add<ScrollerClass>("Scroller");
        var root = Go("OnlineEventsLists");
        root.SetActive(false);
        var m = root.AddComponent<OnlineEventsListsManager>();
        m.scroll = scroll;
        m.contentHolderStyleEvent = Add<RectTransform>("StyleContent").gameObject;
        m.contentHolderWinner = Add<RectTransform>("WinnerContent").gameObject;
        var style = Add<RectTransform>("StyleCard").gameObject;
        style.AddComponent<StyleEventUtility>();
        m.styleButtonPrefab = Prefab(style);
        // MainMenuScript.instance must already be set, so MainMenu has to run before this.
        m.voteButtonPrefab = MainMenuScript.instance.voteButtonPrefab;
        m.winnerButtonPrefab = MainMenuScript.instance.winnerButtonPrefab;
        m.headOnlineTxt = Label("HeadOnline");
        m.headTxtWinner = Label("HeadWinner");
        m.headTxtWinner.gameObject.AddComponent<TextLocalize>();
        m.totalCoinsEvents = Label("CoinsEvents");
        m.totalCoinsVoteWin = Label("CoinsVoteWin");
        m.voteWinnersPanel = Go("VoteWinnersPanel");
        m.voteWinnersPanel.SetActive(false);
        m.onlinePlayPanel = Go("OnlinePlayPanel");
        m.googlePlayerImage = Add<Image>("PlayerImage");
        root.SetActive(true);
        return m;
    }

    // A player as the game registers one: POST submit with contestMode=register.
    static void Register(string id, string name)
    {
        // The data is sent as a URL-encoded form, so Register("j37a", "Ann") makes Ann the name
        // shown for j37a's entries.
        using (var http = new HttpClient())
            http.PostAsync(Host.baseUrl + "/submit", new FormUrlEncodedContent(new Dictionary<string, string> { ["contestMode"] = "register", ["googleId"] = id, ["googleName"] = name })).Result.EnsureSuccessStatusCode();
    }

    // The boot: the Preloader's persistent objects these jobs lean on, and OnlineAPIHelper.Start
    // fetching the vote events.
    static void Boot()
    {
        Host.Datas();
        Add<AssetDownloadHelper>("AssetDownloadHelper");
        Add<OnlineAPIHelper>("OnlineAPIHelper");
        // Boot finishes only when VotingDetails.txt is on disk and the asset download flag is set;
        // the StepUntil result is asserted, so a boot that never finishes fails here.
        Assert.True(StepUntil(() => File.Exists(Data("VotingDetails.txt")) && AssetDownloadHelper.assetsDownloaded));
    }

    // The past events the game start asks for (PrivacyPolicyScript).
    static void PastEvents()
    {
        // The screen-3 lists in these tests run only after this has written WinnerDetails.txt.
        OnlineAPIHelper.instance.getPastBGS();
        Assert.True(StepUntil(() => File.Exists(Data("WinnerDetails.txt"))));
    }

    // From the MainMenu to the OnlineEventsLists scene showing the given screen.
    static OnlineEventsListsManager Lists(int screen)
    {
        MainMenu();
        SceneManager.LoadScene("OnlineEventsLists");
        // This step completes the scene load before the list manager is built, so the manager
        // belongs to OnlineEventsLists.
        Engine.Step();
        var lists = OnlineEventsLists(screen);
        // A further step runs the manager's startup, which fills the cards the caller reads.
        Engine.Step();
        return lists;
    }

    static T Card<T>(OnlineEventsListsManager lists, System.Func<T, Text> name, string eventName) where T : Component
    {
        // Single throws when no card or more than one card carries the name, so a missing or
        // doubled card fails the test.
        return lists.contentHolderWinner.GetComponentsInChildren<T>().Single(c => name(c).text == eventName);
    }

    [Fact]
    public void VoteAndWinnerListsFromTheServerLoseExpiredCards()
    {
        // j20's entry in contest 1 gives the Red Carpet winner card a rank below.
        SignedIn("j20");
        Submit("1", "j20", 9.5f);
        Boot();
        PastEvents();

        var lists = Lists(2);
        var cards = lists.contentHolderWinner.GetComponentsInChildren<VoteButtonUtility>();
        Assert.Equal(new[] { "Red Carpet", "Street Style" }, cards.Select(c => c.eventText.text));
        // The first vote card offers 5 coins, the per-image amount the voting test pays.
        Assert.Equal(5, cards[0].rewardCoin);
        // After one step with a large time argument and one plain step, the Street Style card has
        // dropped out and Red Carpet remains.
        Engine.Step(1000f);
        Engine.Step();
        cards = lists.contentHolderWinner.GetComponentsInChildren<VoteButtonUtility>();
        Assert.Equal(new[] { "Red Carpet" }, cards.Select(c => c.eventText.text));

        // Reloading the same scene with a screen-3 manager lists the past winners instead.
        SceneManager.LoadScene("OnlineEventsLists");
        Engine.Step();
        lists = OnlineEventsLists(3);
        Engine.Step();
        var past = lists.contentHolderWinner.GetComponentsInChildren<WinnerButtonUtility>();
        Assert.Equal(new[] { "Red Carpet", "Street Style" }, past.Select(c => c.eventNameText.text));
        // Red Carpet, where j20 has an entry, shows a rank, while Street Style's rank patch is
        // hidden.
        Assert.StartsWith("Your Rank:", past[0].rankText.text);
        Assert.False(past[1].rankPatch.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void WinnerSceneShowsTheLeaderboardOfAPastContest()
    {
        // Two players are registered by name, with entries of 99 and 98 in contest 2, the Street
        // Style contest.
        SignedIn("j37a");
        Register("j37a", "Ann");
        Register("j37b", "Bea");
        Submit("2", "j37a", 99);
        Submit("2", "j37b", 98);
        Boot();
        PastEvents();
        var lists = Lists(3);

        // By the time the Winner scene is active, the leaderboard has been saved as
        // LeaderBoardDetails.txt.
        Card<WinnerButtonUtility>(lists, c => c.eventNameText, "Street Style").GetComponent<Button>().onClick.Invoke();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "Winner"));
        Assert.True(File.Exists(Data("LeaderBoardDetails.txt")));

        var row = Add<RectTransform>("WinnerRow").gameObject;
        var builder = row.AddComponent<WinnerBuilder>();
        builder.playerName = Label("Name", row.transform);
        builder.playerScore = Label("Score", row.transform);
        builder.creation = Add<Image>("Creation", row.transform);
        // WinnerDetail is built after the Winner scene loads, with ten page toggles, and one step
        // runs its startup.
        var winner = Add<WinnerDetail>("Winner");
        winner.winnerImagePrefab = Prefab(row);
        winner.winnerContentHolder = Go("Content");
        winner.inGameBG = Add<Image>("Background");
        winner.btnNext = Add<Button>("Next");
        winner.btnPrev = Add<Button>("Prev");
        winner.eventName = Label("EventName");
        winner.playerName = Label("PlayerName");
        winner.playerScore = Label("PlayerScore");
        winner.rank = Add<Image>("Rank");
        winner.countryFlag = Add<Image>("Flag");
        winner.toggleButton = Enumerable.Range(0, 10).Select(i => Go("Page" + i)).ToList();
        Engine.Step();

        var rows = winner.winnerContentHolder.GetComponentsInChildren<WinnerBuilder>();
        // Rows follow score order, 99 then 98, and every creation image is 600 pixels wide like
        // the submitted PNGs. The header shows the top entry, Ann, with the rank_1 and flag
        // sprites from Resources.
        Assert.Equal(new[] { "Ann", "Bea" }, rows.Take(2).Select(r => r.playerName.text));
        Assert.Equal(new[] { "99", "98" }, rows.Take(2).Select(r => r.playerScore.text));
        Assert.All(rows, r => Assert.True(r.creation.sprite.texture.width == 600));
        Assert.Equal("Street Style", winner.eventName.text);
        Assert.Equal("Ann", winner.playerName.text);
        Assert.True(winner.rank.gameObject.activeSelf);
        Assert.Same(Resources.Load<Sprite>("LeaderBoard/rank_1"), winner.rank.sprite);
        Assert.Same(Resources.Load<Sprite>("LeaderBoard/flag"), winner.countryFlag.sprite);
        Assert.NotNull(winner.inGameBG.sprite);
        NoExceptions();
    }

    static VotingDetail VotingScene()
    {
        // Five heart images are made, and onVoteScoreClick(4) lights four of them.
        var image = Prefab(Add<Image>("VoteImage").gameObject);
        var voting = Add<VotingDetail>("Voting");
        voting.voteImgPrefab = image;
        voting.winnerContentHolder = Go("Content");
        voting.inGameBG = Add<Image>("Background");
        voting.voteEndScreen = Go("VoteEnd");
        voting.voteEndScreen.SetActive(false);
        voting.eventName = Label("EventName");
        voting.imageVoted = Label("ImageVoted");
        voting.rewardCoinsText = Label("Reward");
        voting.VotingTutorialPanel = Go("Tutorial");
        voting.voteSelectedState = Enumerable.Range(0, 5).Select(i => Add<Image>("Heart" + i)).ToList();
        return voting;
    }

    [Fact]
    public void VotingOnOtherPlayersLooksEarnsCoins()
    {
        // j38 votes on entries by two other users in contest 1, so at least two images come up.
        SignedIn("j38");
        Submit("1", "j38x", 5);
        Submit("1", "j38y", 6);
        Boot();
        var lists = Lists(2);
        int coins = RALVENIXGameConstants.coinBalance;

        Card<VoteButtonUtility>(lists, c => c.eventText, "Red Carpet").GetComponent<Button>().onClick.Invoke();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "Voting"));
        var voting = VotingScene();
        Engine.Step();
        int images = voting.modelImageCount;
        Assert.True(images >= 2);
        // The counter starts at 1 of the image count.
        Assert.Equal("1/" + images, voting.imageVoted.text);
        // Each image is scored 4 before Next moves on.
        for (int i = 0; i < images; i++)
        {
            voting.onVoteScoreClick(4);
            Assert.Equal(4, voting.voteSelectedState.Count(h => h.gameObject.activeSelf));
            if (i == images - 1)
            {
                // Offline, the last tap sends nothing and is taken again once online.
                Application.internetReachability = NetworkReachability.NotReachable;
                voting.showNextImage();
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
            voting.showNextImage();
        }
        Assert.True(StepUntil(() => voting.voteEndScreen.activeSelf));

        // The reward is five coins per image voted, so with two images the balance rises by 10 and
        // the reward label reads 10.
        Assert.Equal(coins + 5 * images, RALVENIXGameConstants.coinBalance);
        Assert.Equal((5 * images).ToString(), voting.rewardCoinsText.text);
        // All votes go in one POST under j38's user_id, and its votes field holds one image_id
        // entry per image, with vote,4, among them.
        var vote = Assert.Single(Received("/uploads/vote"));
        Assert.Equal("POST", vote.Method);
        Assert.Equal(images, vote.Form["votes"].Split(',').Count(p => p == "image_id"));
        Assert.Contains("vote,4,", vote.Form["votes"]);
        Assert.Equal("j38", vote.Form["user_id"]);
        NoExceptions();
    }

    [Fact]
    public void VotingAsksToSignInAndThePopUpSignsIn()
    {
        // The player is signed out but has the id, name, avatar and push id that signing in will
        // take over.
        PlayGameServices.signedIn = false;
        PlayGameServices.playerId = "j44";
        PlayGameServices.playerName = "Jo";
        PlayGameServices.avatarUrl = Host.baseUrl + "/images/game_3.png";
        RALVENIXGameConstants.PNSRegistrationID = "pns-j44";
        Boot();
        var lists = Lists(2);

        // While signed out, the vote card requests the PopUp, and no forvote request reaches the
        // host.
        Card<VoteButtonUtility>(lists, c => c.eventText, "Red Carpet").GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        Assert.Equal("PopUp", SceneManager.requested.Last());
        Assert.Empty(Received("/uploads/forvote"));
        // The PopUp is built with its sign-in panel hidden, and its startup shows it.
        var popUp = Add<PopUp>("PopUp");
        popUp.signInPanel = Go("SignInPanel");
        popUp.signInPanel.SetActive(false);
        popUp.android_signin_text = Label("Android");
        popUp.ios_signin_text = Label("iOS");
        popUp.totalCoin = Label("Coins");
        popUp.feedBack = Go("Feedback");
        popUp.feedBack.SetActive(false);
        Engine.Step();
        Assert.True(popUp.signInPanel.activeSelf);

        // Signing in saves GameProgress.txt and the avatar as game_3.png. It posts one /submit
        // with the id and push registration id, then fetches player_progress for j44, whose
        // player_name is Jo.
        popUp.signIn();
        Assert.True(StepUntil(() => File.Exists(Data("GameProgress.txt")) && File.Exists(Data("game_3.png"))));
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Equal("j44", RALVENIXGameConstants.googlePlayerId);
        var submit = Assert.Single(Received("/submit"));
        Assert.Equal("j44", submit.Form["googleId"]);
        Assert.Equal("pns-j44", submit.Form["registration_id"]);
        Assert.Contains(Received("/player_progress"), r => r.Query["userid"] == "j44");
        Assert.Equal("Jo", GameDatas.instance.progressXML[0]["player_name"].InnerText);
        NoExceptions();
    }

    // The Loading scene the game loads additively while it waits for the server.
    static LoadingScript LoadingScene()
    {
        // LoadingScript wakes with its fields already set because the object is inactive until the
        // end; the cancel button starts hidden.
        var go = Go("Loading");
        go.SetActive(false);
        var loading = go.AddComponent<LoadingScript>();
        loading.progressBar = Add<Slider>("Progress");
        loading.loadingText = Label("LoadingText");
        loading.loadingText.gameObject.AddComponent<TextLocalize>();
        loading.voteText = Label("VoteText");
        loading.winnerText = Label("WinnerText");
        loading.loadingTextAtr = Enumerable.Range(0, 5).Select(i => Label("Tip" + i)).ToArray();
        loading.loadindTxt = Add<RectTransform>("ProfileText");
        loading.cancelButton = Go("Cancel");
        loading.cancelButton.SetActive(false);
        go.SetActive(true);
        return loading;
    }

    [Fact]
    public void LoadingFollowsTheRequestAndCancelStopsIt()
    {
        // One entry by another user in contest 1 gives the vote list something to open.
        SignedIn("j43");
        Submit("1", "j43x", 4);
        Boot();
        var lists = Lists(2);
        var card = Card<VoteButtonUtility>(lists, c => c.eventText, "Red Carpet").GetComponent<Button>();

        // The card click brings up the Loading scene with its cancel button shown.
        card.onClick.Invoke();
        var loading = LoadingScene();
        Engine.Step();
        Assert.True(loading.cancelButton.activeSelf);
        // Cancelling does not hold back the forvote request, but nothing follows its answer. The
        // list scene stays, no VotingImgDetails.txt is written, no empty-list panel opens, and the
        // menu screen number is 1.
        loading.stopLoading();
        Assert.True(StepUntil(() => Received("/uploads/forvote").Any()));
        Engine.Steps(30);
        Assert.Equal("OnlineEventsLists", SceneManager.GetActiveScene().name);
        Assert.False(File.Exists(Data("VotingImgDetails.txt")));
        Assert.NotEqual("NoImageToVotePanel", GameMethods.activePanel);
        Assert.Equal(1, MainMenuScript.MainMenuScreenNum);
        NoExceptions();

        // Without a cancel, the progress bar reaches 1, and the last request asked for page 1.
        card.onClick.Invoke();
        loading = LoadingScene();
        Assert.True(StepUntil(() => loading.progressBar.value == 1f));
        Engine.Steps(30);
        Assert.Equal("1", Received("/uploads/forvote").Last().Query["page_no"]);
        Assert.NotEqual("NoImageToVotePanel", GameMethods.activePanel);
        NoExceptions();
    }

    static Image ButtonImage(string name) { var image = Add<Image>(name); image.gameObject.AddComponent<Button>(); return image; }

    // A look card of the profile, with the children the share view looks up by name.
    static GameObject LookCard()
    {
        var card = Add<RectTransform>("Creation").gameObject;
        var c = card.AddComponent<CreationScript>();
        c.bgImage = Add<Image>("Bg", card.transform);
        c.modelImage = Add<Image>("Model", card.transform);
        c.crownImage = Add<Image>("crown", card.transform);
        c.eventNameText = Label("EventName_Text", card.transform);
        c.eventNameText.gameObject.AddComponent<TextLocalize>();
        c.eventNameTextMultiplayer = Label("EventName_Multiplayer", card.transform);
        c.scoreText = Label("Score", card.transform);
        c.eventNameHeaderText = Label("Header", card.transform);
        c.eventNameHeaderText.gameObject.AddComponent<TextLocalize>();
        c.eventNameHeaderMultiplayer = Label("HeaderMultiplayer", card.transform);
        return Prefab(card);
    }

    static GameObject ClosetCard()
    {
        var card = Go("ClosetItem");
        var u = card.AddComponent<UnlockOutfitScript>();
        u.itemImage = Add<Image>("Item", card.transform);
        u.coins = Label("Coins", card.transform);
        return Prefab(card);
    }

    // The Profile scene: the page with its tabs, lists, share panel and stats.
    static ProfilePage ProfileScene()
    {
        var go = Go("ProfilePanel");
        go.SetActive(false);
        var p = go.AddComponent<ProfilePage>();
        p.sharePanel = Go("SharePanel");
        p.shareImageDisplay = Go("ShareImage");
        // Each name is a public field of ProfilePage, filled by reflection with an object of the
        // same name. GetField returns null for a name that does not match, and SetValue on that
        // null throws.
        foreach (string f in new[] { "averageRate", "userName", "eventParticipated", "coinBalance", "coinsEarned", "levelsPlayed", "averageScore", "myClosetText", "myLookText", "itemAlert", "closetValue", "lookAlertStyleEvent", "lookAlertStyleDiary", "styleEventText", "styleDiaryText", "styleDiarySharePanelScore", "styleEventName", "styleDiaryName" })
            typeof(ProfilePage).GetField(f).SetValue(p, Label(f));
        foreach (string f in new[] { "styleDiaryLooksPanel", "styleEventLooksPanel", "closetScroller", "unlockItemContent", "btnLoadMore", "loadingScreen", "ParentOutfitHolderStyleEvent", "ParentOutfitHolderStyleDiary", "btnReplay", "btnDesigns", "shareButtons", "closeButton", "eventPatch" })
            typeof(ProfilePage).GetField(f).SetValue(p, Go(f));
        p.playerImage = Add<Image>("PlayerImage");
        p.defaultImage = Add<Image>("DefaultImage");
        p.progressBar = Add<Slider>("Progress");
        p.myClosetButton = ButtonImage("Closet");
        p.myLookButton = ButtonImage("Looks");
        p.styleEventButton = Add<Image>("StyleEvent");
        p.styleDiaryButton = Add<Image>("StyleDiary");
        p.unlockedItemPrefab = ClosetCard();
        p.CreationPrefab = LookCard();
        p.btnShare = Add<RectTransform>("Share").gameObject;
        p.screenshotCamera = Add<Camera>("ScreenshotCamera");
        p.xmlFile = Resources.Load<TextAsset>("Scene/offlineEvents");
        go.SetActive(true);
        return p;
    }

    [Fact]
    public void ProfileShowsClosetLooksAndOnlineEntriesToShareOrReplay()
    {
        // j39's contest 1 entry, one unlocked outfit and one saved single-player look give the
        // closet, online and diary tabs one item each.
        SignedIn("j39");
        Submit("1", "j39", 100);
        RALVENIXGameConstants.unlockedOutfits = new[] { "top_2" };
        RALVENIXGameConstants.outfitUnlockCount = 1;
        Directory.CreateDirectory(Data("Profile/SinglePlayer"));
        File.WriteAllBytes(Data("Profile/SinglePlayer/FD_3_8_1.png.bytes"), new Texture2D(600, 875).EncodeToPNG());
        Boot();
        var lists = Lists(2);

        // Opening the profile passes through Loading before Profile is requested.
        lists.openProfile();
        LoadingScene();
        Engine.Step();
        Assert.Equal("Profile", SceneManager.requested.Last());
        var profile = ProfileScene();
        // The closet shows value 100 and one unlocked item at once. The online looks arrive later,
        // as MultiPlayerProfile.txt, one image under Profile/MultiPlayer and the bg_1 background.
        Assert.Equal("100", profile.closetValue.text);
        Assert.Single(profile.unlockItemContent.GetComponentsInChildren<UnlockOutfitScript>());
        Assert.True(StepUntil(() => File.Exists(Data("MultiPlayerProfile.txt")) && Directory.GetFiles(Data("Profile/MultiPlayer")).Length == 1));
        Assert.True(StepUntil(() => File.Exists(Data("online_images/bg/bg_1.png"))));

        // The Style Event tab shows the single online look, named Red Carpet and crowned.
        profile.openStyleEvent();
        Assert.True(StepUntil(() => profile.styleEventLooksPanel.activeSelf));
        var online = profile.ParentOutfitHolderStyleEvent.GetComponentsInChildren<CreationScript>();
        Assert.Equal("Red Carpet", online.Single().eventNameTextMultiplayer.text);
        Assert.True(online[0].crownImage.gameObject.activeSelf);

        profile.openLooks();
        Assert.True(StepUntil(() => profile.styleDiaryLooksPanel.activeSelf));
        var look = profile.ParentOutfitHolderStyleDiary.GetComponentsInChildren<CreationScript>().Single();
        // The full-screen view opens the share panel, and sharing writes the image under
        // FD_Gallery before passing that file on. Replaying the diary look then starts Ingame with
        // contestId 3.
        look.openFullScreenView();
        Assert.True(profile.sharePanel.activeSelf);
        profile.SocialShareFacebook();
        Assert.Contains(EtceteraAndroid.sharedImages, f => f.StartsWith(Data("FD_Gallery")) && File.Exists(f));
        profile.ReplayStyleDiary();
        Assert.Equal(3, GameDatas.instance.contestId);
        Assert.Equal("Ingame", SceneManager.requested.Last());
        NoExceptions();
    }
}
