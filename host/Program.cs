// The start: Unity's part for the Preloader scene, and no more. It creates the scene's objects,
// gives them the fields the scene would, starts the server stand-in, points the game's URL settings
// at it and steps frames until the game asks for the Intro scene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Base address returned by the server's Start. StartServer sets it and BuildPreloader reads it
    /// for the reward clock URL, so StartServer has to run before BuildPreloader.
    /// </summary>
    public static string baseUrl;

    static void Main(string[] args)
    {
        // The data folder is the first argument, or else run/data two levels above Resources.root.
        // GetFullPath makes it absolute, so the relative file names printed at the end are all
        // taken against one fixed root.
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Resources.root, "..", "..", "run", "data"));
        Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "..", "cache");
        // This is read before any game code runs. It tells whether an earlier run left a session
        // count in this data folder, so reusing a folder gives a returning player.
        bool returning = PlayerPrefs.HasKey("sessionCount");
        Debug.echo = false;

        var server = StartServer();

        Engine.Reset("Preloader");
        BuildPreloader();
        // Steps until the active scene is Intro. The result decides the exit code and the note
        // printed after the scene name.
        bool intro = Engine.StepUntil(() => SceneManager.GetActiveScene().name == "Intro", 1800, 1f / 30f, 5);
        // The condition never holds, so StepUntil runs to its limit.
        Engine.StepUntil(() => false, 60, 1f / 30f, 5); // the background downloads finish

        Console.WriteLine(returning ? "== returning player" : "== new player");
        Console.WriteLine("== log");
        foreach (string l in Debug.logs) Console.WriteLine(Short(l, 300));
        Console.WriteLine("== server requests");
        foreach (var r in server.Requests.ToList()) Console.WriteLine(r.Method + " " + r.Path);
        Console.WriteLine("== scene asked for: " + SceneManager.GetActiveScene().name + (intro ? "" : " (Intro not reached)"));
        Console.WriteLine("== files in " + Application.persistentDataPath);
        foreach (string f in Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories))
            Console.WriteLine(Path.GetRelativePath(Application.persistentDataPath, f) + " (" + new FileInfo(f).Length + " bytes)");
        Console.WriteLine("== PlayerPrefs");
        // playerprefs.json is read as a map of strings. Each value loses its first two characters,
        // has its newlines turned into spaces and is cut to 100 characters, so every pref prints
        // on one line.
        foreach (var kv in System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"))))
            Console.WriteLine(kv.Key + " = " + Short(kv.Value.Substring(2).Replace("\n", " "), 100));
        // dresses is null when the database was not loaded, and then this line is skipped.
        // Otherwise it counts all dresses and those whose lockState is "unlocked".
        if (GameDatas.instance.dresses != null)
            Console.WriteLine("== starFD.db: " + GameDatas.instance.dresses.Count() + " dresses, " + GameDatas.instance.dresses.Count(d => d.lockState == "unlocked") + " unlocked");
        string details = Path.Combine(Application.persistentDataPath, "onlineDetails.txt");
        if (File.Exists(details)) Console.WriteLine("== onlineDetails.txt\n" + File.ReadAllText(details));
        Console.WriteLine("== coins " + RALVENIXGameConstants.coinBalance + ", sessions " + RALVENIXGameConstants.sessionCount);
        server.Stop();
        // The exit code is 0 only when Intro was reached, and 1 otherwise.
        Environment.Exit(intro ? 0 : 1);
    }

    /// <summary>
    /// Cuts s to n characters and adds an ellipsis. For example, Short("abcdef", 3) gives "abc…",
    /// and a string of n or fewer characters comes back unchanged.
    /// </summary>
    static string Short(string s, int n) { return s.Length > n ? s.Substring(0, n) + "…" : s; }

    // The server stand-in, with its data beside the game's, and the URL settings pointed at it.
    public static GameServer.Server StartServer()
    {
        // The server's data folder is stubs/GameServer two levels above Resources.root, and the
        // server also gets Resources.root itself.
        var server = new GameServer.Server(Path.Combine(Resources.root, "..", "..", "stubs", "GameServer"), Resources.root);
        // Start returns the base URL, which is kept in baseUrl and passed on to PointAt.
        PointAt(baseUrl = server.Start());
        return server;
    }

    public static void PointAt(string b)
    {
        RALVENIXGameConstants.BASE_URL = b;
        RALVENIXGameConstants.interstitialLink = b + "/links";
        RALVENIXGameConstants.DownloadableContentURL = b + "/packs/";
        // Each public field of the class whose name ends in DataURL keeps only the last segment of
        // its current URL, moved under b + "/data/". For example, LockedItemCoinDataURL becomes b
        // + "/data/LockedItemCoin". Each such field must already hold an absolute URL, or new Uri
        // throws.
        foreach (var f in typeof(RALVENIXGameConstants).GetFields().Where(f => f.Name.EndsWith("DataURL")))
            f.SetValue(null, b + "/data/" + Path.GetFileName(new Uri((string)f.GetValue(null)).AbsolutePath));
        GameData.requestURL = b + "/games/init?game_id=0";
        GameData.feedbackURL = PopUp.uploadurl = Feedback.uploadurl = b + "/feedback/submit";
        // PNS.host gets only the authority, meaning host and port, with no scheme.
        PNS.host = new Uri(b).Authority + "/android_devices/add";
        // Only text that matches this exact prefix is replaced. Image URLs in the sequence data
        // move under b + "/images", and everything else stays as it was.
        PromotionsManager.PromotionSequenceData =
            PromotionsManager.PromotionSequenceData.Replace("http://cdn.promotions.example/international_fashion_stylist/promotions", b + "/images");
    }

    static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

    static TextAsset Text(string name) { return Resources.Load<TextAsset>(name); }

    // GameDatas with the TextAssets the Preloader scene gives it.
    public static GameDatas Datas()
    {
        var data = Add<GameDatas>("GameDatas");
        data.dbFile = Text("starFD");
        data.singleplayer_levelOrder_text = Text("Scene/levelOrder");
        data.multiplayer_bg_map_text = Text("Scene/bgMap");
        data.dressCoordsText = Text("Scene/dressCoords");
        data.itemLayerText = Text("Scene/itemLayer");
        data.itemCoinageText = Text("LockedItemCoin");
        data.coinMultiplierText = Text("CoinMultiplier");
        data.multiplayerCoinMultiplierText = Text("MultiplayerCoinMultiplier");
        data.offlineOutFitCategoryText = Text("OutFitCategory");
        data.multiplayerOutFitCategoryText = Text("MultiplayerOutfitCategory");
        data.specialEventDataText = Text("SpecialEventScoring");
        data.scoreMultiplierText = Text("ScoreMultiplier");
        data.multiplayerScoreMultiplierText = Text("multiplayer_score_multiplier");
        data.multiplayerOfflineScoreMapText = Text("MultiplayerOfflineScoreMapping");
        return data;
    }

    public static void BuildPreloader()
    {
        Datas();
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        var pre = Add<PreloaderScript>("Preloader");
        pre.progressBar = Add<Slider>("ProgressBar");
        pre.progressBar.maxValue = 100;
        Add<BroadCastMessage>("BroadCastMessage");
        Add<MessengerHelper>("MessengerHelper");
        Add<RemoteConfigHelper>("RemoteConfigHelper");
        Add<LoadDynamicData>("LoadDynamicData");
        Add<FetchInterstitialLinkData>("FetchInterstitialLinkData");
        var content = Add<DownloadingContent>("DownloadingContent");
        content.EventHeaderURL = new System.Collections.Generic.List<string>();
        content.BGURL = new System.Collections.Generic.List<string>();
        Add<AssetDownloadHelper>("AssetDownloadHelper");
        Add<OnlineAPIHelper>("OnlineAPIHelper");
        Add<WebRequestHandler>("WebRequestHandler");
        Add<RALVENIXYoYocaching>("RALVENIXYoYocaching");
        Add<PromoCaching>("PromoCaching");
        Add<LocalNotificationManager>("LocalNotificationManager");
        // The reward clock is read from the same server, at baseUrl + "/clock".
        Add<RewardSystem>("RewardSystem").worldClockUrl = baseUrl + "/clock";
        var push = new GameObject("PNSManager");
        // The object stays inactive until PNSManager holds its pnsScript, so no Awake on this
        // object runs before that link is set. The PNS component is disabled first, so its
        // OnEnable, Start and Update do not run when the object is activated.
        push.SetActive(false);
        var pns = push.AddComponent<PNS>();
        pns.enabled = false;
        push.AddComponent<PNSManager>().pnsScript = pns;
        push.SetActive(true);
        Add<BackButtonScript>("BackButtonScript");
    }
}
