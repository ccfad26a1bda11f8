/*
 * Fetches the contest schedule from the server, writes each contest as a tag-based text file under
 * the persistent data path, and downloads each contest's promo image. Start and getOnlineContest
 * build the request URL and run the WWW coroutine, whose response goes to analyseStr.
 * CallForMultiplayerData is a queued alternative that schedules itself again every 300 seconds and
 * feeds analyseStrNew. Both parsers call writeThings once per contest to emit one event block, and
 * analyseStr also calls LoadImages, which fills the shared header-sprite array and any registered
 * Image. calling_url is shared by every request path, so it must be set before a request runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class DownloadingContent : MonoBehaviour
{
    private string event_image = "event_promo_rectangle";
    /// <summary>
    /// Compared with SystemInfo.systemMemorySize, which Unity reports in megabytes; devices at or
    /// below it get a capped event count.
    /// </summary>
    public const float SYSTEM_MEMORY_SIZE = 1280;
    /// <summary>
    /// Promo image URLs, appended in event order by analyseStr on each parse.
    /// </summary>
    public List<string> EventHeaderURL;
    public List<string> BGURL;
    public static string calling_url = string.Empty;
    public static DownloadingContent instance;
    public static float progressVal;
    public static bool onlineContestLoaded;
    public static bool headerLoaded;
    public static int DownloadCounter;
    public static int totalMultiplayerEventCount;
    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any later copy, so the static
    /// instance always points at one live object.
    /// </summary>
    public void Awake()
    {

        if (instance == null)
        {

            DontDestroyOnLoad(gameObject);
            instance = this;

        }
        else if (instance != this)
        {

            Destroy(gameObject);

        }
    }

    // Use this for initialization
    void Start()
    {
        calling_url = RALVENIXGameConstants.BASE_URL + "/contest_schedules?game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&v=" + Application.version + "&user_id=" + RALVENIXGameConstants.googlePlayerId + "&mode=create";
        Debug.Log("Calling Multiplayer URL : " + calling_url);
        StartCoroutine(CallForMultiplayer());

    }

    //calling the webservice
    public void getOnlineContest()
    {
        onlineContestLoaded = false;
        // Stops the self-scheduled 300-second refresh before starting the coroutine request.
        CancelInvoke("CallForMultiplayerData");
        calling_url = RALVENIXGameConstants.BASE_URL + "/contest_schedules?game_id=" + RALVENIXGameConstants._gameId + "&lang=" + RALVENIXGameConstants.GameLanguage + "&v=" + Application.version + "&user_id=" + RALVENIXGameConstants.googlePlayerId + "&mode=create";
        Debug.Log("Calling Multiplayer URL : " + calling_url);
        StartCoroutine(CallForMultiplayer());
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Queues a background text download of calling_url and schedules itself to run again in 300
    /// seconds, so once started it repeats until getOnlineContest cancels it.
    /// </summary>
    void CallForMultiplayerData()
    {
        Debug.Log("CALL FOR MULTIPLAYER");
        var www = ThreadedWWW.GetText(calling_url);

        // Runs on the main thread after the download, so parsing and file writing happen there
        // before the request is disposed.
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            string rTxt = www.text;
            analyseStrNew(rTxt);
            www.Dispose();
        };

        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_CONTEST_DATA_DOWNLOADING_CONTENT, www);

        Invoke("CallForMultiplayerData", 300);

    }
    /// <summary>
    /// Writes every contest with no memory cap and loads no images, unlike analyseStr; on any
    /// exception the writer is closed and onlineContestLoaded stays unchanged.
    /// </summary>
    void analyseStrNew(string str)
    {
        TextWriter tw = null;
        try
        {

            JSONNode jsonnode = SimpleJSON.JSON.Parse(str);
            if (jsonnode == null)
            {

                return;
            }
            // A result array of exactly two entries whose first is -1 is treated as a failure
            // reply, so the existing file is left untouched.
            if (jsonnode["result"].Count == 2 && jsonnode["result"][0].Equals("-1"))
            {
                return;
            }
            string path = Application.persistentDataPath + "/onlineDetails.txt";
            // The old file is removed before a new writer is opened, so a failed parse after this
            // point leaves no file or a partial one.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            tw = new StreamWriter(path);

            tw.WriteLine("<data>");

            totalMultiplayerEventCount = jsonnode["result"].Count;

            for (int i = 0; i < jsonnode["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                JSONNode result = jsonnode["result"][i];

                Debug.Log(result["theme"].Value);
                writeThings(result, tw);

                tw.WriteLine("</event>");
            }

            tw.WriteLine("</data>");
            tw.Close();
            onlineContestLoaded = true;
        }
        catch
        {
            if (tw != null) tw.Close();
        }
    }
    /// <summary>
    /// Waits for the request to finish, then decodes the raw bytes as UTF-8 before parsing.
    /// </summary>
    IEnumerator CallForMultiplayer()
    {
        WWW www = new WWW(calling_url);
        yield return www;
        string rTxt = Encoding.UTF8.GetString(www.bytes);
        analyseStr(rTxt);
    }

    /// <summary>
    /// Besides writing the file, this sizes the header-sprite array, starts promo image downloads
    /// and records image URLs; errors are logged and the writer closed.
    /// </summary>
    void analyseStr(string str)
    {
        TextWriter tw = null;
        try
        {

            JSONNode jsonnode = SimpleJSON.JSON.Parse(str);
            Debug.Log("JSON : " + jsonnode.ToString());
            if (jsonnode == null)
            {

                return;
            }
            if (jsonnode["result"].Count == 2 && jsonnode["result"][0].Equals("-1"))
            {
                Debug.LogError("Returning here..");
                return;
            }
            string path = Application.persistentDataPath + "/onlineDetails.txt";
            tw = new StreamWriter(path);

            tw.WriteLine("<data>");

            // Sized to the full server count even when fewer events are kept below, so every index
            // passed to LoadImages is in range.
            GameDatas.instance.OnlinelevelHeaderImageArr = new Sprite[jsonnode["result"].Count];

            if (SystemInfo.systemMemorySize <= SYSTEM_MEMORY_SIZE)
            {
                // For example, with 8 contests returned and a cap of 5, only contests 0 to 4 are
                // written and loaded, and the event count becomes 5.
                totalMultiplayerEventCount = Mathf.Min(RALVENIXGameConstants.LowEndDeviceEventCount, jsonnode["result"].Count);
            }
            else
            {
                totalMultiplayerEventCount = jsonnode["result"].Count;
            }
            for (int i = 0; i < totalMultiplayerEventCount; i++)
            {
                tw.WriteLine("<event>");
                JSONNode result = jsonnode["result"][i];
                writeThings(result, tw);

                // Only promo images are downloaded here (isBG false); the background URL is just
                // recorded.
                LoadImages(false, (string)result[event_image], (string)result["contest_id"], i);

                EventHeaderURL.Add((string)result[event_image]);
                BGURL.Add((string)result["themebackground"]);


                tw.WriteLine("</event>");
            }

            tw.WriteLine("</data>");
            tw.Close();
            onlineContestLoaded = true;
        }
        catch (System.Exception e)
        {
            if (tw != null) tw.Close();
            Debug.LogError("JSON Error..." + e.Message + "\n" + e.StackTrace);
        }
    }


    /// <summary>
    /// Returns an empty string for null or empty input and replaces every ampersand with the word
    /// "and", so "Rock &amp; Roll" becomes "Rock and Roll" and no bare ampersand reaches the tag
    /// file.
    /// </summary>
    private string _(string old)
    {
        return string.IsNullOrEmpty(old) ? string.Empty : old.Replace("&", "and");
    }

    /// <summary>
    /// Writes one contest's fields as tags; several tags are written empty as placeholders.
    /// </summary>
    private void writeThings(JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + _((string)node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<client>" + _((string)node["client_detail"]) + "</client>");
        tw.WriteLine("<assignment>" + _((string)node["theme"]) + "</assignment>");
        tw.WriteLine("<requirement>" + _((string)node["theme_description"]) + "</requirement>");
        tw.WriteLine("<styleTip></styleTip>");
        tw.WriteLine("<themebackground></themebackground>");
        tw.WriteLine("<eventPromo></eventPromo>");
        string s = _((string)node["event_types"]);
        // Known category keys are replaced by the entry at the matching index of eventTypes; any
        // other value is written as received.
        switch (_((string)node["event_types"]))
        {
            case "formal": s = RALVENIXGameConstants.eventTypes[0]; break;
            case "casual": s = RALVENIXGameConstants.eventTypes[1]; break;
            case "events": s = RALVENIXGameConstants.eventTypes[2]; break;
            case "sporty": s = RALVENIXGameConstants.eventTypes[3]; break;
            case "beach": s = RALVENIXGameConstants.eventTypes[4]; break;
            case "party": s = RALVENIXGameConstants.eventTypes[5]; break;
        }
        tw.WriteLine("<event_types>" + s + "</event_types>");
        string only1s = _((string)node["canvases"]);
        string items = string.Empty;
        // Keeps every known item name that occurs as a substring of the canvases text, in allItem
        // order and joined by '|'. If two items A and B are found, items is "A|B|" and the
        // trailing pipe is removed to give "A|B".
        for (int i = 0; i < RALVENIXGameConstants.allItem.Length; i++)
        {
            if (only1s.IndexOf(RALVENIXGameConstants.allItem[i]) >= 0)
            {
                items = items + RALVENIXGameConstants.allItem[i] + "|";
            }
        }
        string output = string.Empty;
        if (items != string.Empty)
        {
            output = items.Remove(items.Length - 1, 1);
        }
        tw.WriteLine("<canvas>" + output + "</canvas>");
        tw.WriteLine("<score></score>");
        tw.WriteLine("<BestScore></BestScore>");
        string imgdir = Application.persistentDataPath + "/online_images/";
        string url = (string)node["themebackground"];
        // The file name is the text after the last '/', so a missing URL gives a path ending in
        // the bg folder itself.
        string imgname = url != null ? url.Substring(url.LastIndexOf('/') + 1) : string.Empty;
        tw.WriteLine("<BGImg>" + imgdir + "bg/" + imgname + "</BGImg>");
        url = (string)node[event_image];
        if (url != null)
        {
            imgname = url.Substring(url.LastIndexOf('/') + 1);
            // Matches the promo folder and file name LoadImages downloads to, so the stored path
            // points at the cached image.
            tw.WriteLine("<PromoImg>" + imgdir + "promo/" + imgname + "</PromoImg>");
        }
        else
        {
            tw.WriteLine("<PromoImg>" + imgdir + "promo/" + "</PromoImg>");
        }

        tw.WriteLine("<contest_end>" + _((string)node["contest_end"]) + "</contest_end>");
        tw.WriteLine("<prize1>" + _((string)node["prizes"]["1"]["c"]) + "</prize1>");
        tw.WriteLine("<prize2>" + _((string)node["prizes"]["2"]["c"]) + "</prize2>");
        tw.WriteLine("<prize3>" + _((string)node["prizes"]["3"]["c"]) + "</prize3>");
        tw.WriteLine("<prize4>" + _((string)node["prizes"]["4"]["c"]) + "</prize4>");
        tw.WriteLine("<prize5>" + _((string)node["prizes"]["5"]["c"]) + "</prize5>");
        tw.WriteLine("<prize6>" + _((string)node["prizes"]["6"]["c"]) + "</prize6>");
        tw.WriteLine("<prize7>" + _((string)node["prizes"]["7"]["c"]) + "</prize7>");
        tw.WriteLine("<prize8>" + _((string)node["prizes"]["8"]["c"]) + "</prize8>");
        tw.WriteLine("<prize9>" + _((string)node["prizes"]["9"]["c"]) + "</prize9>");
        tw.WriteLine("<prize10>" + _((string)node["prizes"]["10"]["c"]) + "</prize10>");
        try
        {
            // Any failure in looking up the contest's offline ID, such as a missing entry, falls
            // through to writing 0.
            tw.WriteLine("<offlineID>" + (string)GameDatas.instance.multiplayerOfflineScoreMap[_((string)node["contest_id"])]["offline_id"] + "</offlineID>");
        }
        catch
        {
            tw.WriteLine("<offlineID>" + 0 + "</offlineID>");
        }
        tw.WriteLine("<special_event>" + _((string)node["special_event"]) + "</special_event>");

    }

    /// <summary>
    /// Downloads one image into online_images/bg or online_images/promo under the persistent data
    /// path; a null URL does nothing.
    /// </summary>
    private void LoadImages(bool isBG, string url, string id, int ArrayIndex)
    {
        if (url == null)
        {
            return;
        }
        string imgStorePath = Path.Combine(Application.persistentDataPath, "online_images");
        string filedir = Path.Combine(Application.persistentDataPath, "online_images");
        filedir = Path.Combine(filedir, isBG ? "bg" : "promo");

        string imgname = url.Substring(url.LastIndexOf('/') + 1);
        string filePath = Path.Combine(filedir, imgname);

        // A cached promo file is shown at once, and the download below still runs and replaces it
        // when finished.
        if (File.Exists(filePath) && !isBG)
        {
            GameDatas.instance.OnlinelevelHeaderImageArr[ArrayIndex] = LoadPNG(filePath);
        }
        try
        {
            if (!Directory.Exists(imgStorePath))
            {
                Directory.CreateDirectory(imgStorePath);
            }
            if (!Directory.Exists(filedir))
            {
                Directory.CreateDirectory(filedir);
            }
        }
        catch
        {

        }

        var www = ThreadedWWW.GetFile(url, filePath);
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            string idSufixStr;
            if (isBG)
            {
                idSufixStr = "-bg";
            }
            else
            {
                idSufixStr = "-promo";
            }
            // Images are keyed by contest ID plus "-bg" or "-promo"; only an entry that exists and
            // is not null gets the new sprite.
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + idSufixStr) && GameDatas.instance.onlineImageMapping[id + idSufixStr] != null)
            {
                GameDatas.instance.onlineImageMapping[id + idSufixStr].sprite = LoadPNG(filePath);
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "OnlineEventsLists")
                {
                    Debug.Log("BG LOADED");
                }
            }
            // Promo sprites are also stored at their event index for the header list.
            if (!isBG)
            {
                GameDatas.instance.OnlinelevelHeaderImageArr[ArrayIndex] = LoadPNG(filePath);
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER, www);
    }
    public Sprite LoadPNG(string filePath)
    {
        return SpriteXT.CreateSprite(filePath, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);

    }
}
