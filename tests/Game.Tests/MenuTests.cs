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
    public MenuTests() : base("Intro") { }

    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
    static GameObject Panel(string name, bool active = false) { var go = new GameObject(name); go.SetActive(active); return go; }
    static T UI<T>(string name) where T : Component { return Add<T>(name); }

    // The persistent objects the Preloader leaves behind.
    static void Persistent()
    {
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        Host.Datas();
        Add<OnlineAPIHelper>("OnlineAPIHelper");
        var contests = Add<DownloadingContent>("DownloadingContent");
        contests.EventHeaderURL = new List<string>();
        contests.BGURL = new List<string>();
        Add<BackButtonScript>("BackButtonScript");
        AssetDownloadHelper.assetsDownloaded = true;
        var assets = Panel("AssetDownloadHelper");
        AssetDownloadHelper.instance = assets.AddComponent<AssetDownloadHelper>();
    }

    // The MainMenu scene's objects that MainMenuScript's Awake and Start touch.
    static MainMenuScript Menu()
    {
        var root = Panel("MainMenu");
        var m = root.AddComponent<MainMenuScript>();
        m.totalCoinMainMenu = UI<Text>("TotalCoin");
        m.totalCoinsEvents = UI<Text>("TotalCoinEvents");
        m.mainMenuPanel = Panel("MainMenuPanel", true);
        m.permissionPopup = Panel("PermissionPoup");
        m.updatePanel = Panel("UpdateAlertPopUp");
        m.IAPUpsellYOYO = Panel("UpsellYOYO");
        m.upsellYOYORawImage = UI<RawImage>("UpsellYOYOImage");
        m.playServicesButton = UI<Image>("PlayServices");
        m.btnOffline = Panel("StyleDiaryButton", true);
        m.btnOnline = Panel("StyleEventsButton", true);
        foreach (var f in typeof(MainMenuScript).GetFields().Where(f => f.Name.EndsWith("patch") || f.Name.EndsWith("Patch")))
            f.SetValue(m, Panel(f.Name, true));
        var modes = m.modeSceneImageHandler = Add<ModeSceneImageHandler>("ModeImages");
        modes.singlePlayer = UI<Image>("SinglePlayer");
        modes.multiPlayer = UI<Image>("MultiPlayer");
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

    static void NoExceptions() { Assert.False(Debug.logs.Any(l => l.StartsWith("Exception")), string.Join("\n", Debug.logs)); }

    [Fact]
    public void StartFromIntroAsksForMainMenuWithBannerAndContests()
    {
        Persistent();
        var privacy = Add<PrivacyPolicyScript>("PrivacyPolicy");
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded));
        lock (Server) Server.Requests.Clear();
        MoPub.calls.Clear();

        privacy.loadMainMenu();
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded));

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains(MoPub.calls, c => c.StartsWith("showBanner ") && c.EndsWith(" True"));
        lock (Server) Assert.Contains(Server.Requests, r => r.Path == "/contest_schedules");
        Assert.Contains("<assignment>Red Carpet</assignment>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "onlineDetails.txt")));
        NoExceptions();
    }

    // The Intro scene's objects: the screen and the "Managers" object that registers the player.
    static IntroductionUI Intro()
    {
        var root = Panel("Intro");
        var intro = root.AddComponent<IntroductionUI>();
        intro.exitPopUp = Panel("ExitPopUp");
        intro.defaultAd = Panel("DefaultAd");
        Add<SendEmailData>("Managers").submitUrl = Host.baseUrl + "/submit";
        root.SetActive(true);
        return intro;
    }

    // Ad_ID reads the advertising id through JNI, which only an Android device answers.
    static void NoExceptionsButJni() { Assert.False(Debug.logs.Any(l => l.StartsWith("Exception") && !l.Contains("IntroductionUI.Ad_ID")), string.Join("\n", Debug.logs)); }

    [Fact]
    public void IntroSignsInAndRegistersThePlayer()
    {
        InventoryHandler.EmailSent = false;
        Intro();
        Assert.True(StepUntil(() => InventoryHandler.EmailSent));
        lock (Server) Assert.Contains(Server.Requests, r => r.Path == "/submit" && r.Form["contestMode"] == "register" && r.Form["googleId"] == Prime31.PlayGameServices.playerId);
        Assert.Equal(1, PlayerPrefs.GetInt("googlesingout"));
        NoExceptionsButJni();
    }

    [Fact]
    public void FailedSignInAsksToUpdatePlayServices()
    {
        Prime31.PlayGameServices.authenticationError = "SERVICE_VERSION_UPDATE_REQUIRED";
        Prime31.EtceteraAndroid.alerts.Clear();
        Intro();
        Engine.Steps(3);
        Assert.Equal("Update Google Play Services", Assert.Single(Prime31.EtceteraAndroid.alerts)[0]);
        Prime31.EtceteraAndroidManager.answerAlert("Update Now");
        Assert.Contains("market://details?id=com.google.android.gms", Application.openedURLs);
        lock (Server) Assert.DoesNotContain(Server.Requests, r => r.Path == "/submit");
        NoExceptionsButJni();
    }

    public void Dispose()
    {
        Prime31.PlayGameServices.authenticationError = null;
        Prime31.PlayGameServices.signedIn = false;
    }
}
