using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Preloader scene and the app-wide background jobs.
public class BootTests : GameTest
{
    static string Resource(string name)
    {
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory.Substring(0, AppContext.BaseDirectory.IndexOf("tests")), "src", "Resources", name + ".json"));
    }

    // A fresh install boots, counts the session, opens the bundled database and asks for Intro.
    [Fact]
    public void NewPlayerBootsToIntro()
    {
        FirebaseAnalytics.loggedEvents.Clear();
        Host.BuildPreloader();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "Intro"));

        NoExceptions();
        Assert.Equal(1, RALVENIXGameConstants.sessionCount);
        Assert.Equal(1, PlayerPrefs.GetInt("NEWUSER"));
        Assert.Equal(1, PlayerPrefs.GetInt("InstallDate" + Application.version));
        Assert.Equal(DateTime.Now.Date.ToBinary().ToString(), PlayerPrefs.GetString("lastSavedDateString"));
        Assert.Equal(DateTime.Now.Date, DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("installDay"))).Date);
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstDatabase"));
        Assert.Equal(3, GameDatas.instance.dresses.Count());
        Assert.True(PreloaderScript.instance.progressBar.value >= 100);
        Assert.Equal(new[] { "Intro" }, SceneManager.requested);
        Assert.Equal("1", FirebaseAnalytics.userProperties["session_count"]);
        Assert.Contains(FirebaseAnalytics.loggedEvents, e => e.Key == "app_open");
    }

    // An install of an older version gets the bundled database with its coin unlocks re-applied,
    // and a play on the next day extends the streak.
    [Fact]
    public void OlderInstallUpgradesDatabase()
    {
        RALVENIXGameConstants.V1_3_ContentUpdated = true;
        PlayerPrefs.SetInt("NEWUSER", 1);
        RALVENIXGameConstants.INSTALLED_VERSION = 0.5f;
        RALVENIXGameConstants.sessionCount = 4;
        RALVENIXGameConstants.ConsecutiveDay = 2;
        PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.AddDays(-1).ToBinary().ToString());
        Prime31.P31Prefs.setBool("dress_2", true);
        PlayerPrefs.Reload(); // a new launch reads the saved state back from its file

        Host.BuildPreloader();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "Intro"));

        NoExceptions();
        Assert.Equal(5, RALVENIXGameConstants.sessionCount);
        Assert.Equal(3, RALVENIXGameConstants.ConsecutiveDay);
        Assert.Equal(DateTime.Now.Date.ToBinary().ToString(), PlayerPrefs.GetString("lastSavedDateString"));
        Assert.Equal(float.Parse(Application.version), RALVENIXGameConstants.INSTALLED_VERSION);
        Assert.True(RALVENIXGameConstants.SinglePlayerUnlocked);
        Assert.Equal(100, RALVENIXGameConstants.totalClosetValue);
        Assert.Equal("dress_2", RALVENIXGameConstants.unlockedOutfits[0]);
        using (var db = new SQLite.SQLiteConnection(Data("starFD.db")))
            Assert.Equal("unlocked", db.Table<DressTable>().First(d => d.label == "DRES_2").lockState);
        // The game goes on with the rebuilt database open.
        Assert.Equal("unlocked", GameDatas.instance.connection.Table<DressTable>().First(d => d.label == "DRES_2").lockState);
    }

    // Back after a gap of days, the streak starts again from today.
    [Fact]
    public void ReturnAfterAGapRestartsTheStreak()
    {
        RALVENIXGameConstants.ConsecutiveDay = 4;
        PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.AddDays(-3).ToBinary().ToString());
        Host.BuildPreloader();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "Intro"));

        Assert.Equal(0, RALVENIXGameConstants.ConsecutiveDay);
        Assert.Equal(DateTime.Now.Date.ToBinary().ToString(), PlayerPrefs.GetString("lastSavedDateString"));
    }

    // Remote config applied, the nine tables downloaded into the json_* cache (the bundled table
    // when a download fails, over a stale cache), and the link config's version and daily rewards.
    [Fact]
    public void RemoteConfigAndTablesLoad()
    {
        string coinage = RALVENIXGameConstants.LockedItemCoinDataURL;
        RALVENIXGameConstants.LockedItemCoinDataURL = Server.BaseUrl + "/data/Missing";
        Firebase.RemoteConfig.FirebaseRemoteConfig.serverValues["grace_plays"] = 3;
        // The default multiplier and gift interval, written with a decimal point, on a device
        // whose locale uses a comma.
        Firebase.RemoteConfig.FirebaseRemoteConfig.serverValues["more_coin_multiplier"] = "2.0";
        Firebase.RemoteConfig.FirebaseRemoteConfig.serverValues["gift_interval_time"] = "4.0";
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        RALVENIXGameConstants.latest_version = 2.6f;
        LoadDynamicData.json_item_coinage = "{\"version\": 0}";
        try
        {
            Host.Datas();
            Add<RemoteConfigHelper>("RemoteConfigHelper");
            Add<LoadDynamicData>("LoadDynamicData");
            Add<FetchInterstitialLinkData>("FetchInterstitialLinkData");
            Assert.True(StepUntil(() => RALVENIXGameConstants.isCoinageDataLoaded && PlayerPrefs.HasKey("DailyRewards")));
        }
        finally
        {
            RALVENIXGameConstants.LockedItemCoinDataURL = coinage;
            Firebase.RemoteConfig.FirebaseRemoteConfig.serverValues.Remove("grace_plays");
            Firebase.RemoteConfig.FirebaseRemoteConfig.serverValues.Remove("more_coin_multiplier");
            Firebase.RemoteConfig.FirebaseRemoteConfig.serverValues.Remove("gift_interval_time");
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }

        NoExceptions();
        Assert.Equal(3, RALVENIXGameConstants.GracePlay);
        Assert.Equal(new[] { 2f }, RALVENIXGameConstants.RewardCoinMultiplier);
        Assert.Equal(4f, RALVENIXGameConstants.RewardIntervalTime);
        Assert.NotEmpty(Received("/data/Missing"));
        Assert.Equal(Resource("LockedItemCoin"), LoadDynamicData.json_item_coinage);
        Assert.Equal(100, GameDatas.instance.itemCoinage["dress_2"]["coins"].AsInt);
        Assert.Equal("40|40|20", (string)GameDatas.instance.specialEventData["2"]["Score"]);
        foreach (string table in new[] { "CoinMultiplier", "ScoreMultiplier", "multiplayer_score_multiplier", "OutFitCategory", "MultiplayerOutfitCategory", "SpecialEventScoring", "MultiplayerCoinMultiplier", "MultiplayerOfflineScoreMapping" })
            Assert.True(Received("/data/" + table).Any(), table);
        Assert.Equal(Resource("CoinMultiplier"), PlayerPrefs.GetString("json_coin_multiplier"));
        Assert.Equal(1.0f, RALVENIXGameConstants.latest_version);
        Assert.Equal(new[] { "50", "100", "150", "200", "250", "300", "350" }, PlayerPrefsX.GetStringArray("DailyRewards", "", 0));
    }

    // On a first run whose links request fails, the tables still download and the load ends.
    [Fact]
    public void TablesLoadWhenTheLinksRequestFails()
    {
        string links = RALVENIXGameConstants.interstitialLink;
        RALVENIXGameConstants.interstitialLink = Server.BaseUrl + "/data/Missing";
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        try
        {
            Host.Datas();
            Add<LoadDynamicData>("LoadDynamicData");
            Assert.True(StepUntil(() => RALVENIXGameConstants.isCoinageDataLoaded));
        }
        finally
        {
            RALVENIXGameConstants.interstitialLink = links;
        }

        NoExceptions();
        Assert.True(Received("/data/CoinMultiplier").Any());
        Assert.Equal("40|40|20", (string)GameDatas.instance.specialEventData["2"]["Score"]);
    }

    // At boot the contest schedule is written to onlineDetails.txt and its promo images are saved.
    [Fact]
    public void ContestScheduleDownloads()
    {
        DownloadingContent.onlineContestLoaded = false;
        Host.BuildPreloader();
        // OnlineAPIHelper's vote-event list saves the same promo files at the same time, so the
        // sprites read back from them are not waited for.
        Assert.True(StepUntil(() => DownloadingContent.onlineContestLoaded && File.Exists(Data("online_images/promo/promo_2.png"))));

        NoExceptions();
        string details = File.ReadAllText(Data("onlineDetails.txt"));
        Assert.Contains("<assignment>Red Carpet</assignment>", details);
        Assert.Contains("<assignment>Street Style</assignment>", details);
        Assert.Contains("<prize1>500</prize1>", details);
        Assert.Contains("<PromoImg>" + Data("online_images/") + "promo/promo_1.png</PromoImg>", details);
        Assert.Equal(2, GameDatas.instance.OnlinelevelHeaderImageArr.Length);
        Assert.Equal(2, DownloadingContent.totalMultiplayerEventCount);
    }

    // Both outfit packs are downloaded and unzipped into one folder.
    [Fact]
    public void OutfitPacksDownload()
    {
        Add<AssetDownloadHelper>("AssetDownloadHelper");
        Assert.True(StepUntil(() => AssetDownloadHelper.assetsDownloaded));

        NoExceptions();
        Assert.True(File.Exists(Data("allAssets_v1/top/top_3.png.bytes")));
        Assert.True(File.Exists(Data("allAssets_v1/dress/dress_3.png.bytes")));
        Assert.Equal(2, PlayerPrefs.GetInt("allAssets_v1_status"));
        Assert.Equal(2, PlayerPrefs.GetInt("allAssets_v2_status"));
        Assert.Equal(2, AssetDownloadHelper.CurrentPackVersion);
        Assert.False(RALVENIXGameConstants.isLoading);
    }

    // A pack that does not unpack is not taken as downloaded, so a later launch fetches it again.
    [Fact]
    public void BrokenPackIsNotKeptAsDownloaded()
    {
        string packs = RALVENIXGameConstants.DownloadableContentURL;
        RALVENIXGameConstants.DownloadableContentURL = Host.baseUrl + "/missing/";
        try
        {
            Add<AssetDownloadHelper>("AssetDownloadHelper");
            Assert.True(StepUntil(() => AssetDownloadHelper.assetsDownloaded));
        }
        finally { RALVENIXGameConstants.DownloadableContentURL = packs; }
        Assert.Equal(0, PlayerPrefs.GetInt("allAssets_v1_status"));
    }

    // A download that stalls for 10 s is stopped by the watchdog; where the disk cannot take the
    // packs the server announces, the game says so instead of reporting a lost connection.
    [Fact]
    public void StalledPackDownloadFindsNoSpace()
    {
        var stall = new TcpListener(IPAddress.Loopback, 0);
        stall.Start();
        string packs = RALVENIXGameConstants.DownloadableContentURL;
        int count = RALVENIXGameConstants.AssetUploadedVersion;
        RALVENIXGameConstants.DownloadableContentURL = "http://127.0.0.1:" + ((IPEndPoint)stall.LocalEndpoint).Port + "/packs/";
        try
        {
            Add<AssetDownloadHelper>("AssetDownloadHelper");
            Engine.Steps(2);
            Assert.True(RALVENIXGameConstants.isLoading);
            // The pack count is raised past the disk only now, or Start would queue every pack.
            RALVENIXGameConstants.AssetUploadedVersion = 1 << 26;
            Engine.Steps(11, 1f);
        }
        finally
        {
            RALVENIXGameConstants.AssetUploadedVersion = count;
            RALVENIXGameConstants.DownloadableContentURL = packs;
            stall.Stop();
        }

        NoExceptions();
        Assert.False(RALVENIXGameConstants.isLoading);
        Assert.Equal(new[] { "PopUp" }, SceneManager.requested);
        Assert.Equal("NotEnoughSpace", GameMethods.activePanel);
        Assert.False(File.Exists(Data("allAssets_v1/top/top_3.png.bytes")));
    }

    // After four levels push is switched on; the device registers and keeps its id, and the next
    // launch switches push on again by itself.
    [Fact]
    public void PushRegistersAfterEnable()
    {
        Prime31.GoogleCloudMessaging.registrationId = "device-1";
        Host.BuildPreloader();
        Engine.Step();
        PNSManager.instance.EnablePNSScript();
        Engine.Steps(3);

        Assert.Equal(1, PNSManager.PNSActivated);
        Assert.Equal("device-1", RALVENIXGameConstants.PNSRegistrationID);
        Assert.Contains("YOUR_GCM_SENDER_ID", Prime31.GoogleCloudMessaging.registeredSenderIds);
        Assert.True(StepUntil(() => Received("/android_devices/add").Any(r => r.Query["registration_id"] == "device-1")));

        Engine.Reset("Preloader");
        Host.BuildPreloader();
        Assert.True(PNSManager.instance.pnsScript.enabled);
    }

    // Once play has started an interstitial shows at most once per interstitial timer.
    [Fact]
    public void InterstitialWaitsForItsTimer()
    {
        MoPub.calls.Clear();
        // Time restarts with each test: run it past an interstitial shown by an earlier one.
        Engine.Step(3600f);
        RALVENIXAdHelper.CheckForInterstitial();
        RALVENIXAdHelper.isIngameTimeStarted = true;
        RALVENIXAdHelper.CheckForInterstitial();
        Engine.Step(RALVENIXGameConstants.InterstitialTimer - 1);
        RALVENIXAdHelper.CheckForInterstitial();
        Engine.Step(2f);
        RALVENIXAdHelper.CheckForInterstitial();
        RALVENIXAdHelper.isIngameTimeStarted = false;

        Assert.Equal(2, MoPub.calls.Count(c => c.StartsWith("showInterstitialAd ")));
    }

    // The boot's promo caches save the in-game promos and the promotion creatives; the main
    // menu's also-play panel shows the server's games and opens their store link.
    [Fact]
    public void PromoImagesCache()
    {
        Host.BuildPreloader();
        Assert.True(StepUntil(() => SceneManager.GetActiveScene().name == "Intro" && File.Exists(Data("yoyoImg_1.yoyo")) && File.Exists(Data("promoImg_1.promo"))));
        var panel = new GameObject("AlsoPlay");
        panel.SetActive(false);
        var alsoPlay = panel.AddComponent<DynamicAlsoPlay>();
        alsoPlay.alsoPlayImg01 = Add<RawImage>("Img01");
        alsoPlay.alsoPlayImg02 = Add<RawImage>("Img02");
        alsoPlay.alsoPlayImg03 = Add<RawImage>("Img03");
        panel.SetActive(true);
        Assert.True(StepUntil(() => DynamicAlsoPlay.bDataLoad));
        alsoPlay.promoClick1();

        NoExceptions();
        Assert.Equal(2, PlayerPrefs.GetInt("yoyoCount"));
        Assert.Equal(Server.BaseUrl + "/store/game_2", PlayerPrefs.GetString("yoyo_click_url1"));
        Assert.Equal(SimpleJSON.JSON.Parse(PromotionsManager.PromotionSequenceData)["1"]["creative_url"].Value, PlayerPrefs.GetString("promo_url_promoImg_1.promo"));
        Assert.NotNull(alsoPlay.alsoPlayImg02.texture);
        Assert.Equal(new[] { Server.BaseUrl + "/store/game_1" }, Application.openedURLs);
    }
}
