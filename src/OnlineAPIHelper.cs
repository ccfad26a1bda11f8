/*
 * Downloads contest, voting, leaderboard, profile and progress data from a web service. It
 * rewrites each JSON reply as a small XML-like text file under the app's persistent data path, and
 * starts image downloads that fill sprite slots held by GameDatas. The page-level fetches run
 * through DoSharedCall, which keeps one request in sharedThreadedWWW: starting a new one aborts
 * the previous one, and the completion callback reads sharedThreadedWWW.text before disposing it.
 * The component is a scene-surviving singleton; Start fetches vote events once, and
 * getVoteWinnerListData can put that fetch on a repeating timer. Loading overlays and panels are
 * opened or closed only after the matching file has been written.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Security;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;
using Prime31;
using UnityEngine.Analytics;
using SimpleJSON;

public class OnlineAPIHelper : MonoBehaviour {
    public static OnlineAPIHelper instance;
    /// <summary>
    /// Written every frame by Update from the shared request's download progress, and by
    /// announceWinner from its own upload progress, so readers see whichever wrote last.
    /// </summary>
    public static float progressVal;
    public static int imageCounter = 0;
    public static List<int> rankStack = new List<int>();

    /// <summary>
    /// Holds the UnityWebRequest of LoadMultiPlayerProfileEntries while it is in flight, so
    /// cancelSHAREDCall can abort it; it is cleared once a 200 reply arrives.
    /// </summary>
    private static UnityWebRequest SHAREDWWW;
    public Image mySprite;
    /// <summary>
    /// Set to true by saveWonJSON when an event carries positive coins; nothing here sets it back,
    /// so every later saveWonEvents that writes a file also opens the won-event list.
    /// </summary>
    public static bool showResult;
    public static bool VotingCalled;

    /// <summary>
    /// Keeps getVoteWinnerListData from scheduling its timer twice; saveVoteEventData clears it
    /// only after a complete write, which lets the next call reschedule.
    /// </summary>
    public static bool isCalledVoteWinnerListData = false;
    /// <summary>
    /// The single request owned by DoSharedCall; callbacks read their reply from this field, so it
    /// must still refer to the request that completed.
    /// </summary>
    ThreadedWWW sharedThreadedWWW;
    /// <summary>
    /// Number of "data" elements found by the last makeOnlineXml; it is reset to 0 first, so it
    /// stays 0 when the file is empty or cannot be parsed.
    /// </summary>
    public int xmlNodeCount;

    public void Awake()
    {
        // The first instance keeps itself across scene loads; any later copy destroys its own
        // GameObject, so only one helper and one set of timers exist.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // This runs in both branches, including for a copy whose GameObject has just been marked
        // for destruction.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        // One vote-events fetch at startup; the five-minute repeat only begins when
        // getVoteWinnerListData is called.
        callData();
    }

    public void registerUser()
    {
        // The three requests are independent: SaveDetails may return early when ids are missing,
        // while the avatar download and the progress fetch still go ahead.
        LoadPlayerImage(RALVENIXGameConstants.googlePlayerAvatarUrl);
        SaveDetails();
        LoadPlayerProgress();
    }

    void LoadPlayerProgress()
    {
        // Builds the per-player progress query from the game id, language and player id held in
        // RALVENIXGameConstants.
        string loadUrl = String.Format("{0}/player_progress&game_id={1}&lang={2}&userid={3}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage, RALVENIXGameConstants.googlePlayerId);
        // The callback runs when the shared request completes; a later DoSharedCall aborts this
        // one before it can write the file.
        DoSharedCall(loadUrl, () =>
        {
            saveGameProgress(sharedThreadedWWW.text);
        });
    }

    void saveGameProgress(string str)
    {
        // Writes a <data> wrapper holding one element per progress key, then reads the file back
        // through makeOnlineXml so GameDatas.progressXML matches the file; any exception ends the
        // method without further effect.
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, "GameProgress.txt");
        try
        {
            // The old file is removed first, so a reply always yields a fresh file rather than
            // text appended to an older one.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            SimpleJSON.JSONNode node = n["result"];
            writeProgressThings(node, tw);
            tw.WriteLine("</data>");
            tw.Close();
            makeOnlineXml("GameProgress.txt");
        }
        catch
        {
        }
    }

    void writeProgressThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        // Eight fields, each written as <key>value</key> in this order after TextModifier; for
        // example a player_name of "A&B" is stored as <player_name>AandB</player_name>.
        var progressKeys = new[] { "average_score", "events_participated", "closet_value", "player_name", "player_image", "country_code", "average_rating", "coins_earned" };
        foreach (string s in progressKeys)
        {
            tw.WriteLine(string.Format("<{0}>{1}</{0}>", s, TextModifier((string)node[s])));
        }

        // Only a non-empty player_image starts a download, and LoadPlayerImage skips it again when
        // the file is already cached.
        if (!string.IsNullOrEmpty((string)node["player_image"]))
        {
            LoadPlayerImage((string)node["player_image"]);
        }
    }

    public void makeOnlineXml(string fileName)
    {

        // Reads the whole file into memory; an empty file returns early and leaves progressXML
        // untouched, while a missing file or bad XML ends in the silent catch.
        XmlDocument xmlDoc = new XmlDocument();
        xmlNodeCount = 0;
        try
        {
            string storyString = string.Empty;
            string xmlOnlinePath = Path.Combine(Application.persistentDataPath, fileName);
            using (StreamReader reader = new StreamReader(xmlOnlinePath))
            {
                storyString = reader.ReadToEnd();
            }
            if (string.IsNullOrEmpty(storyString))
            {
                return;
            }
            xmlDoc.LoadXml(storyString);
            // Only elements named "data" are kept; for a file written by saveGameProgress that is
            // the single root, so xmlNodeCount becomes 1.
            XmlNodeList _tempList = xmlDoc.GetElementsByTagName("data");
            GameDatas.instance.progressXML = _tempList;
            xmlNodeCount = _tempList.Count;
        }
        catch
        {
        }
    }

    private void LoadPlayerImage(string playerUrl)
    {
        // The cache name is the text after the last '/', e.g. "a/b/c.png" becomes "c.png" in the
        // persistent data path; a URL with no '/' gives LastIndexOf -1, so the whole URL is used.
        // Two URLs ending in the same name share one file.
        string localPath = System.IO.Path.Combine(Application.persistentDataPath, playerUrl.Substring(playerUrl.LastIndexOf('/') + 1));

        // A cached avatar is never downloaded again, even if the server image changes.
        if (System.IO.File.Exists(localPath))
        {
            return;
        }

        // Queued on the general queue with no completion handler; the avatar is only stored on
        // disk here.
        ThreadedWWW www2 = ThreadedWWW.GetFile(playerUrl, localPath);
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, www2);
    }

    /// <summary>
    /// Cancels both shared requests first, then keeps this request in SHAREDWWW so a later cancel
    /// can abort it; only a reply with no error and status 200 reaches saveProfileData, and any
    /// exception from it is ignored.
    /// </summary>
    public IEnumerator LoadMultiPlayerProfileEntries(string loadUrl)
    {
        Debug.Log("Profile:" + loadUrl);
        cancelSHAREDCall();

        using (UnityWebRequest temp = UnityWebRequest.Get(loadUrl))
        {
            SHAREDWWW = temp;

            yield return temp.Send();
            if (temp.error == null && temp.responseCode == 200)
            {
                // Cleared before parsing, so a cancel during parsing does not touch the finished
                // request.
                SHAREDWWW = null;
                try
                {
                    saveProfileData(temp.downloadHandler.text);
                }
                catch
                {
                }
            }
        }
    }
    /// <summary>
    /// Writes MultiPlayerProfile.txt as one &lt;event&gt; per result item, and for each item starts
    /// a background download and a profile image download keyed by the item's contest_id.
    /// </summary>
    public void saveProfileData(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        Debug.Log("Profile:" + (string)n);
        string filePath = Application.persistentDataPath + "/MultiPlayerProfile.txt";
        if (System.IO.File.Exists(filePath))
        {
            System.IO.File.Delete(filePath);
        }
        try
        {

            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeProfileThings(node, tw);
                // The background goes to online_images/bg and later fills the Image mapped as
                // "<contest_id>-bg".
                LoadImages(true, (string)node["themebackground"], (string)node["contest_id"]);
                // The loop index and the escaped won_contest value are handed through to
                // LoadModel, which passes them on to the profile page when the image arrives.
                LoadModel((string)node["image_url"], (string)node["theme"], (string)node["desc"], (string)node["themebackground"], (string)node["contest_id"], i, TextModifier((string)node["won_contest"]));
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();

        }
        catch (Exception)
        {
        }


    }

    void writeProfileThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        // The <desc> element is filled from the reply's desc_v2 field.
        tw.WriteLine("<theme>" + TextModifier((string)node["theme"]) + "</theme>");
        tw.WriteLine("<image_url>" + TextModifier((string)node["image_url"]) + "</image_url>");
        tw.WriteLine("<themebackground>" + TextModifier((string)node["themebackground"]) + "</themebackground>");
        tw.WriteLine("<desc>" + TextModifier((string)node["desc_v2"]) + "</desc>");
        // The local paths written below match where LoadImages and LoadModel save their downloads;
        // e.g. a themebackground ending "/x/sky.jpg" is written as .../online_images/bg/sky.jpg.
        string lPath = (Application.persistentDataPath + "/online_images/"), temp;
        temp = (string)node["themebackground"];
        string key = temp.Substring(temp.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + SecurityElement.Escape(lPath + "bg/" + key) + "</BGImg>");
        string checkFileExists = Application.persistentDataPath + "/Profile/MultiPlayer/";
        temp = (string)node["image_url"];
        key = temp.Substring(temp.LastIndexOf('/') + 1);
        // Points at the copy LoadModel stores under Profile/MultiPlayer, named by the image_url's
        // last path segment.
        tw.WriteLine("<PlayerImage>" + SecurityElement.Escape(checkFileExists + key) + "</PlayerImage>");
        tw.WriteLine("<won_contest>" + TextModifier((string)node["won_contest"]) + "</won_contest>");

    }

    public void getVoteWinnerListData()
    {
        if (!isCalledVoteWinnerListData)
        {
            isCalledVoteWinnerListData = true;
            CancelInvoke("callData");
            // Both calls find the method by its string name, so renaming callData would stop the
            // timer without any compile error.
            InvokeRepeating("callData", 10f, 300f);
        }
    }

    public void callData()
    {
        // Uses the same vote_events URL as getVotingEventsList, but its handler only caches the
        // file and images and touches no UI.
        LoadVoteEventsData(string.Format("{0}/contest/vote_events?game_id={1}&lang={2}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage));
    }

    private void LoadVoteEventsData(string loadUrl)
    {
        DoSharedCall(loadUrl, () =>
           {
               saveVoteEventData(sharedThreadedWWW.text);
           });
    }

    /// <summary>
    /// Writes VotingDetails.txt and caches each event's background and promo images; the guard flag
    /// is cleared only after the whole loop succeeds, so an exception leaves it set and later
    /// getVoteWinnerListData calls do nothing.
    /// </summary>
    public void saveVoteEventData(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        string filePath = Application.persistentDataPath + "/VotingDetails.txt";
        if (System.IO.File.Exists(filePath))
        {
            System.IO.File.Delete(filePath);
        }

        try
        {

            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeVotingThings(node, tw);
                LoadImages(true, (string)node["themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            isCalledVoteWinnerListData = false;
            tw.Close();

        }
        catch (Exception)
        {
        }
    }

    public void GetInterimData()
    {
        string loadUrl = string.Format("{0}/games/interim_custom?game_id={1}",
            RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId);
        ThreadedWWW www = ThreadedWWW.GetText(loadUrl);

        www.downloadHandler.OnDownloadComplete += () =>
        {
            string str = www.text;
            string[] ss = str.Split('=');
            string valstr = ss[1];
            // A reply without '=' or with a non-integer part throws here, and IngameCoin keeps its
            // old value.
            int val = int.Parse(valstr);
            RALVENIXGameConstants.IngameCoin = val;
            www.Dispose();
        };

        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, www);
    }

    void SaveDetails()
    {
        if (RALVENIXGameConstants.PNSRegistrationID.Length < 1 || RALVENIXGameConstants.googlePlayerId.Length < 1)
            return;

        string url = RALVENIXGameConstants.BASE_URL + "/submit";
        string emailaddress = "contest@studio.example";
        Dictionary<string, object> form = new Dictionary<string, object>
        {
            {"contestMode", "register"},
            {"googleId", RALVENIXGameConstants.googlePlayerId},
            {"googleName", RALVENIXGameConstants.googlePlayerName},
            {"emailAddress", emailaddress},
            {"game_id", RALVENIXGameConstants._gameId},
            {"v", Application.version},
            {"osv", RALVENIXGameConstants.gamePlatform},
            {"registration_id", RALVENIXGameConstants.PNSRegistrationID},
            {"avatar_url", RALVENIXGameConstants.googlePlayerAvatarUrl}
        };

        // Sent directly with Send rather than through ThreadedWWWManager, and only the upload
        // completion is observed; the server's reply is never read.
        ThreadedWWW www = ThreadedWWW.Post(url, form);
        www.uploadHandler.OnUploadComplete += () =>
        {
            Debug.Log("Upload complete");
        };

        www.Send();
    }

    public void ClaimPrize()
    {
        string loadUrl = string.Format("{0}/contest/claim?user_id={1}&game_id={2}",
            RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants.googlePlayerId, RALVENIXGameConstants._gameId);
        ThreadedWWW www = new ThreadedWWW(loadUrl);
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, www);
    }

    public void getWins()
    {
        // StopCoroutine with a string stops only coroutines started with the same string, so both
        // calls must keep the name form for a restart to end the previous loop.
        StopCoroutine("announceWinner");
        StartCoroutine("announceWinner", string.Format("{0}/contest/wins?user_id={1}&game_id={2}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants.googlePlayerId, RALVENIXGameConstants._gameId));
    }

    public IEnumerator announceWinner(string load_url)
    {
        while (true)
        {
            WWW www = new WWW(load_url);

            // Sampled once, before the request yields, so it reflects the progress at the moment
            // the request was created.
            progressVal = www.uploadProgress;
            yield return www;
            string rTxt = System.Text.Encoding.UTF8.GetString(www.bytes);
            saveWonEvents(rTxt);
            yield return new WaitForSeconds(300);

        }
    }

    public void saveWonEvents(string str)
    {
        try
        {
            SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);

            if (n["result"].Count > 0 && !(n["result"].Count == 2 && n["result"][0].Equals("400")))
            {
                string filePath = Application.persistentDataPath + "/WonEvents.txt";
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                // The file is written even when no event qualifies, leaving just <data></data>;
                // showResult is checked only after the writer is closed.
                TextWriter tw = new StreamWriter(filePath);
                tw.WriteLine("<data>");
                for (int i = 0; i < n["result"].Count; i++)
                {
                    SimpleJSON.JSONNode node = n["result"][i];
                    saveWonJSON(node, tw);
                }
                tw.WriteLine("</data>");
                tw.Close();
                if (showResult)
                {
                    MainMenuScript.instance.ShowWonEventList();
                }
            }
        }
        catch
        {

        }
    }

    void saveWonJSON(SimpleJSON.JSONNode node, TextWriter tw)
    {
        // Only events whose wins.C parses to a positive integer are written; C = "50" adds an
        // event with 50 coins and sets showResult, while "0" skips it. A non-numeric C throws, and
        // saveWonEvents' catch ends the whole write.
        if (int.Parse(TextModifier(node["wins"]["C"])) > 0)
        {
            tw.WriteLine("<event>");
            tw.WriteLine("<contest_id>" + TextModifier(node["contest_id"]) + "</contest_id>");
            tw.WriteLine("<assignment>" + TextModifier(node["wins"]["theme"]) + "</assignment>");
            tw.WriteLine("<score>" + TextModifier(node["wins"]["score"]) + "</score>");
            tw.WriteLine("<position>" + TextModifier(node["wins"]["position"]) + "</position>");
            tw.WriteLine("<coins>" + TextModifier(node["wins"]["C"]) + "</coins>");
            tw.WriteLine("</event>");
            showResult = true;
        }
    }

    public void getVotingEventsList()
    {
        LoadVoteEvents(string.Format("{0}/contest/vote_events?game_id={1}&lang={2}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage));
    }

    public void LoadVoteEvents(string loadUrl)
    {
        DoSharedCall(loadUrl, () =>
           {
               saveVoteEvents(sharedThreadedWWW.text);
           });
    }

    public void saveVoteEvents(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        string filePath = Application.persistentDataPath + "/VotingDetails.txt";
        try
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeVotingThings(node, tw);
                LoadImages(true, (string)node["themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();
            
            GameMethods.unloadAdditive("Loading");
            OnlineEventsListsManager.instance.showVoteEventList();
        }
        catch (Exception) {
        }
    }

    void writeVotingThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + TextModifier(node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<assignment>" + TextModifier(node["theme"]) + "</assignment>");
        tw.WriteLine("<time>" + TextModifier(node["voting_ends_in_minutes"]) + "</time>");
        tw.WriteLine("<themebackground>" + "</themebackground>");
        tw.WriteLine("<eventPromo>" + "</eventPromo>");
        tw.WriteLine("<event_types>" + "</event_types>");

        string lPath = (Application.persistentDataPath + "/online_images/"), temp;
        temp = (string)node["themebackground"];
        // The same last-segment rule as LoadImages, so BGImg and PromoImg point at the files
        // LoadImages saves in bg and promo.
        string key = temp.Substring(temp.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + SecurityElement.Escape(lPath + "bg/" + key) + "</BGImg>");
        temp = (string)node["event_promo_rectangle"];
        key = temp.Substring(temp.LastIndexOf('/') + 1);
        tw.WriteLine("<PromoImg>" + SecurityElement.Escape(lPath + "promo/" + key) + "</PromoImg>");

        tw.WriteLine("<images_to_vote_on>" + TextModifier(node["images_to_vote_on"]) + "</images_to_vote_on>");
        // The reward comes from the "c" field nested inside award_for_voting.
        tw.WriteLine("<reward>" + TextModifier(node["award_for_voting"]["c"]) + "</reward>");
        tw.WriteLine("<requirement>" + TextModifier(node["theme_description"]) + "</requirement>");
    }

    public void getVotingImage()
    {
        bool check = PlayGameServices.isSignedIn();
        if (check)
        {
            GameMethods.loadAdditive("Loading", string.Empty);

            string loadUrl = String.Concat(new object[] { RALVENIXGameConstants.BASE_URL,
                "/uploads/forvote&contest_id=",
                GameDatas.instance.contestId,
                "&user_id=",
                RALVENIXGameConstants.googlePlayerId,
                "&game_id=",
                RALVENIXGameConstants._gameId,
                "&v=",
                Application.version ,"&osv=",
                RALVENIXGameConstants.gamePlatform,
                "&page_no=",
                RALVENIXGameConstants.pageNum.ToString()});
            RALVENIXGameConstants.pageNum++;
            LoadVoteDetail(loadUrl);
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "SignInPanel");
            RALVENIXGameConstants.pageNum = 1;
            GAHelper.LogEvent("SE - VFD", "Property", "Sign in to Vote", 1);
        }
    }
    public void LoadVoteDetail(string loadUrl)
    {
        // The flag is set both when the request starts and again when its reply arrives.
        RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
        DoSharedCall(loadUrl, () =>
           {
               RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
               saveVoteImgText(sharedThreadedWWW.text);
           });
    }

    public void cancelSHAREDCall()
    {
        try
        {
            if (SHAREDWWW != null)
            {
                if (!SHAREDWWW.isModifiable)
                {
                    SHAREDWWW.Abort();
                    SHAREDWWW = null;
                }
            }
        }
        catch
        {
        }
        if (sharedThreadedWWW != null)
        {
            sharedThreadedWWW.Abort();
            sharedThreadedWWW.mainThreadDownloadHandler.Dispose();
        }
    }

    void DoSharedCall(string url, Action action)
    {
        cancelSHAREDCall();
        sharedThreadedWWW = ThreadedWWW.GetText(url);
        sharedThreadedWWW.mainThreadDownloadHandler.OnDownloadComplete += () =>
          {
              if (action != null)
                  action.Invoke();
              sharedThreadedWWW.Dispose();
          };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, sharedThreadedWWW);
    }

    public void saveVoteImgText(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        if (n["result"].Count <= 0 || (n["result"].Count == 2 && n["result"][0].Equals("400")))
        {
            GameMethods.unloadAdditive("Loading");
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
            GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName);
            GAHelper.LogFireBaseEvent("start_vote", "no_image", "1");
            RALVENIXGameConstants.pageNum = 1;
        }
        else
        {
            // A fresh dictionary and totalEvents are set before any download starts, so
            // LoadVotingImage counts only the sprites of this page.
            GameDatas.instance.onlineVoting = new Dictionary<int, Sprite>();
            RALVENIXGameConstants.totalEvents = n["result"].Count;
            string filePath = Application.persistentDataPath + "/VotingImgDetails.txt";
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeVotingStuff(node, tw);
                // The loop index becomes the sprite key, giving keys 0 to count-1 in reply order.
                LoadVotingImage(node["image_url"], node["contest_id"], i);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();
        }
    }

    public void writeVotingStuff(SimpleJSON.JSONNode node, TextWriter tw)
    {
        // contest_id comes from GameDatas rather than from the reply item.
        tw.WriteLine("<contest_id>" + SecurityElement.Escape(Convert.ToString(GameDatas.instance.contestId)) + "</contest_id>");
        tw.WriteLine("<image_url>" + TextModifier(node["image_url"]) + "</image_url>");
        tw.WriteLine("<id>" + TextModifier(node["id"]) + "</id>");
    }

    private void LoadVotingImage(string url, string id, int Position)
    {
        ThreadedWWW www = ThreadedWWW.Get(url);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            texture.LoadImage(www.bytes);
            texture.wrapMode = TextureWrapMode.Clamp;
            texture.Apply();
            Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), Vector2.one * 0.5f);
            GameDatas.instance.onlineVoting.Add(Position, sprite);
            int loadingCounter = 0;
            if (GameDatas.instance.onlineVoting.Count >= RALVENIXGameConstants.totalEvents)
            {
                // Indexes 0 to Count-1, which matches the position keys set in saveVoteImgText.
                for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++)
                {
                    if (GameDatas.instance.onlineVoting[i] != null)
                    {
                        loadingCounter++;
                    }
                }
                if (loadingCounter <= 0)
                {
                    GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName);
                    GAHelper.LogFireBaseEvent("start_vote", "no_image", "1");

                    GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
                    RALVENIXGameConstants.pageNum = 1;
                }
                else
                {
                    OnlineEventsListsManager.instance.showVotingScene();
                }
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    public void showVoting()
    {
        if (GameDatas.instance.onlineVoting.Count >= RALVENIXGameConstants.totalEvents)
        {
            GameMethods.unloadAdditive("Loading");
        }
    }

    public void getLeaderBoardDetail()
    {
        GameMethods.loadAdditive("Loading", string.Empty);
        string loadUrl = RALVENIXGameConstants.BASE_URL + "/uploads/leaderboard&game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage +
                     "&contest_id=" + GameDatas.instance.contestId;
        LoadWinnerDetail(loadUrl);
    }
    private void LoadWinnerDetail(string loadUrl)
    {
        DoSharedCall(loadUrl, () =>
       {
           saveWinnerDetails(sharedThreadedWWW.text);
       });
    }
    public void saveWinnerDetails(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        if (n["result"].Count <= 0 || (n["result"].Count == 2 && n["result"][0].Equals("400")))
        {
            GameMethods.unloadAdditive("Loading");
            GAHelper.LogFireBaseEvent("select_winners", "no_image", "1");
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
        }
        else
        {
            RALVENIXGameConstants.totalEvents = n["result"].Count;
            GameDatas.instance.onlineWinner = new Dictionary<int, Sprite>();
            string filePath = Application.persistentDataPath + "/LeaderBoardDetails.txt";
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeLeaderBoardStuff(node, tw);
                LoadWinnerImage((string)node["image_url"], (string)node["contest_id"], (string)node["rank"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();
        }
    }

    private void LoadWinnerImage(string url, string id, string rank)
    {
        ThreadedWWW www = ThreadedWWW.Get(url);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            texture.LoadImage(www.bytes);
            texture.wrapMode = TextureWrapMode.Clamp;
            texture.Apply();
            Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), Vector2.one * 0.5f);
            GameDatas.instance.onlineWinner.Add(int.Parse(rank), sprite);
            Invoke("showWinners", 1f);
            if (GameDatas.instance.onlineWinner.Count >= RALVENIXGameConstants.totalEvents)
            {
                OnlineEventsListsManager.instance.showLeaderBoard();
            }
        };

        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    public void showWinners()
    {
        if (GameDatas.instance.onlineWinner.Count >= RALVENIXGameConstants.totalEvents)
        {
            GameMethods.unloadAdditive("Loading");
        }
    }

    public void getpastEvenstList()
    {
        LoadPastEvent(string.Format("{0}/contest/past_events?user_id={1}&game_id={2}&lang={3}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants.googlePlayerId, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage));
    }

    string TextModifier(string old)
    {
        if (old == null)
        {
            return string.Empty;
        }
        return SecurityElement.Escape(old.Replace("&", "and"));
    }

    public void writeLeaderBoardStuff(SimpleJSON.JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + TextModifier(node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<rank>" + TextModifier(node["rank"]) + "</rank>");
        tw.WriteLine("<player_id>" + TextModifier(node["player_id"]) + "</player_id>");
        tw.WriteLine("<player_name>" + TextModifier(node["player_name"]) + "</player_name>");
        tw.WriteLine("<player_image>" + TextModifier(node["player_image"]) + "</player_image>");
        tw.WriteLine("<image_url>" + TextModifier(node["image_url"]) + "</image_url>");
        tw.WriteLine("<score>" + TextModifier(node["score"]) + "</score>");
        tw.WriteLine("<country_code>" + TextModifier(node["country_code"]) + "</country_code>");
    }

    public void LoadPastEvent(string loadUrl)
    {
        DoSharedCall(loadUrl, () =>
           {
               savePastEvent(sharedThreadedWWW.text);
           });
    }

    public void savePastEvent(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        if (n["result"].Count <= 1 && n["result"][0].Equals("null"))
        {
            GameMethods.unloadAdditive("Loading");
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
        }
        else
        {
            string filePath = Application.persistentDataPath + "/WinnerDetails.txt";
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeThings(node, tw);
                LoadImages(true, (string)node["Themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();
            GameMethods.unloadAdditive("Loading");
            OnlineEventsListsManager.instance.showPastEventList();
        }
    }
    void writeThings(SimpleJSON.JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + TextModifier(node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<assignment>" + TextModifier(node["theme"]) + "</assignment>");
        tw.WriteLine("<themebackground></themebackground>");
        tw.WriteLine("<eventPromo></eventPromo>");
        tw.WriteLine("<event_types></event_types>");
        tw.WriteLine("<rank>" + TextModifier(node["rank"]) + "</rank>");
        string lPath = (Application.persistentDataPath + "/online_images/"), temp;
        temp = (string)node["Themebackground"];
        string key = temp.Substring(temp.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + SecurityElement.Escape(lPath + "bg/" + key) + "</BGImg>");
        temp = (string)node["event_promo_rectangle"];
        // A value of exactly one space gives an empty key, so PromoImg becomes the bare
        // .../online_images/promo/ directory path.
        if (temp.ToString() != " ")
        {
            key = temp.Substring(temp.LastIndexOf('/') + 1);
        }
        else {
            key = string.Empty;
        }
        tw.WriteLine("<PromoImg>" + SecurityElement.Escape(lPath + "promo/" + key) + "</PromoImg>");
    }

    private void LoadModel(string url, string themeName, string score, string bgURL, string id, int index, string isWon)
    {
        string onlineImgDir = Application.persistentDataPath + "/Profile/MultiPlayer/";
        try
        {
            if (!Directory.Exists(onlineImgDir))
            {
                Directory.CreateDirectory(onlineImgDir);
            }
        }
        catch
        {
        }
        string _imgName = url.Substring(url.LastIndexOf('/') + 1);
        string lPath = onlineImgDir + _imgName;
        if (System.IO.File.Exists(lPath))
        {
            return;
        }
        ThreadedWWW www = ThreadedWWW.GetFile(url, lPath);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            // Refreshes the Image registered as "<id>-profile" from the saved file, if one is
            // mapped and not null.
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + "-profile"))
            {
                if (GameDatas.instance.onlineImageMapping[id + "-profile"] != null)
                {
                    GameDatas.instance.onlineImageMapping[id + "-profile"].sprite = LoadPNG(onlineImgDir + _imgName);
                }
            }
            // The look is added only while either profile panel exists and the profile page is in
            // "online" mode.
            if (GameObject.Find("ProfileSharePanel") != null || GameObject.Find("ProfilePanel") != null)
            {
                if (ProfilePage.instance.currentMode == "online")
                {
                    ProfilePage.instance.addmyLooks(onlineImgDir + _imgName, themeName, score, bgURL, isWon);
                }
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);

    }

    void LoadImages(bool isBG, string url, string id)
    {
        string onlineImgDir = System.IO.Path.Combine(Application.persistentDataPath, "online_images");
        string finalDir = System.IO.Path.Combine(Application.persistentDataPath, "online_images");

        finalDir = System.IO.Path.Combine(finalDir, isBG ? "bg" : "promo");
        string _imgName = url.Substring(url.LastIndexOf('/') + 1);
        string lPath = System.IO.Path.Combine(finalDir, _imgName);
        if (System.IO.File.Exists(lPath))
        {
            return;
        }
        try
        {
            if (!System.IO.Directory.Exists(onlineImgDir))
            {
                System.IO.Directory.CreateDirectory(onlineImgDir);
            }

            if (!System.IO.Directory.Exists(finalDir))
            {
                System.IO.Directory.CreateDirectory(finalDir);
            }
        }
        catch
        {
        }

        ThreadedWWW www = ThreadedWWW.GetFile(url, lPath);

        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            // The mapping key is the id plus a suffix, e.g. id "42" with isBG true gives "42-bg";
            // the Image is filled from the saved file.
            string str = isBG ? "-bg" : "-promo";
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + str))
            {
                if (GameDatas.instance.onlineImageMapping[id + str] != null)
                {
                    GameDatas.instance.onlineImageMapping[id + str].sprite = LoadPNG(System.IO.Path.Combine(finalDir, _imgName));
                }
            }
        };

        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER, www);
    }

    public Sprite LoadPNG(string filePath)
    {
        Texture2D texture = null;
        if (System.IO.File.Exists(filePath))
        {
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            texture = new Texture2D(2, 2);
            texture.LoadImage(fileData);
        }
        if (texture)
        {
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        return null;
    }

    public void getPastBGS()
    {
        LoadPastBGS(string.Format("{0}/contest/past_events?user_id={1}&game_id={2}&lang={3}", RALVENIXGameConstants.BASE_URL, RALVENIXGameConstants.googlePlayerId, RALVENIXGameConstants._gameId, RALVENIXGameConstants.GameLanguage));
    }

    private void LoadPastBGS(string loadUrl)
    {
        DoSharedCall(loadUrl, () =>
           {
               savePastEventData(sharedThreadedWWW.text);
           });
    }

    public void savePastEventData(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        if (n["result"].Count <= 1 && n["result"][0].Equals("null"))
        {
            GameMethods.unloadAdditive("Loading");
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
        }
        else
        {
            string filePath = Application.persistentDataPath + "/WinnerDetails.txt";
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            TextWriter tw = new StreamWriter(filePath);
            tw.WriteLine("<data>");
            for (int i = 0; i < n["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                SimpleJSON.JSONNode node = n["result"][i];
                writeThings(node, tw);
                LoadImages(true, (string)node["Themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
                tw.WriteLine("</event>");
            }
            tw.WriteLine("</data>");
            tw.Close();
        }
    }

    public void downloadPastBGS(string str)
    {
        SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(str);
        if (n["result"].Count <= 1 && n["result"][0].Equals("null"))
        {
        }
        else
        {
            for (int i = 0; i < n["result"].Count; i++)
            {
                SimpleJSON.JSONNode node = n["result"][i];
                LoadImages(true, (string)node["Themebackground"], (string)node["contest_id"]);
                LoadImages(false, (string)node["event_promo_rectangle"], (string)node["contest_id"]);
            }
        }
    }

    void Update()
    {
        if (sharedThreadedWWW != null)
            progressVal = sharedThreadedWWW.downloadProgress;
    }
}
