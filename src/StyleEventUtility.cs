/*
 * Controls one entry in the online style-event list. initObject reads the event's XML child nodes
 * into the texts, header image, countdown and click listener, and records played state in
 * GameDatas. Update counts contestEndTime down each frame and, on reaching zero, hands the entry
 * to MainMenuScript.ModifyEventList once. A click runs clickedButton, which writes the chosen
 * event into GameDatas.instance, loads its background, picks recommended items and a random bot
 * look, logs analytics, passes details to SearchOpponent and opens OpponentSearch when the network
 * is reachable.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31;

using UnityEngine.Networking;

public class StyleEventUtility : MonoBehaviour
{
    Button button;

    public Image mySprite;
    public GameObject levelCompletedImage, inActivePanel;
    public GameObject loadingAnim;
    public Text txtEvent, txtDescription, timeText, winCoin, loadingText;

    MainMenuScript parentScript;
    int id;
    /// <summary>
    /// Seconds left in the contest; initObject sets it from child 13 and Update lowers it.
    /// </summary>
    public float contestEndTime;

    [HideInInspector]
    public bool isTimeZero;

    /// <summary>
    /// Once true, Update stops counting, so ModifyEventList is called a single time per entry.
    /// </summary>
    public bool listModified;

    /// <summary>
    /// For a regular event offlineID is never left at 0: a zero or unparsable value becomes 3.
    /// INDEXNUM is the one-based list position.
    /// </summary>
    public int offlineID,INDEXNUM;

    /// <summary>
    /// "no" marks a regular event; any other text takes the special-event paths.
    /// </summary>
    public string isSpecialEvent;

    void Start()
    {
    }

    void Update()
    {

        if (!listModified)
        {
            contestEndTime -= Time.deltaTime;

            TimeSpan t = TimeSpan.FromSeconds(contestEndTime);

            double hours = t.TotalSeconds;
            t = TimeSpan.FromSeconds(hours);
            string answer = string.Empty;

            // From one day upward only whole days show: 90000 s reads "1 Day" and 200000 s "2
            // Days"; below that 3725 s reads "01:02:05".
            if (t.Days > 0)
            {
                if(t.Days == 1)
                {
                    answer = t.Days + " Day";
                }
                else
                {
                    answer = t.Days + " Days";
                }
            }
            else
            {
                answer = string.Format("{0:00}:{1:00}:{2:00}",
                t.Hours, t.Minutes, t.Seconds);
            }
            


            timeText.text = answer;

            // The text is forced to zeros because a negative span would otherwise format with
            // negative parts.
            if (hours <= 0)
            {
                isTimeZero = true;
                timeText.text = "00:00:00";
                listModified = true;
                MainMenuScript.instance.ModifyEventList(this.gameObject);
            }
        }


    }


    /// <summary>
    /// The whole body sits in a try with an empty catch, so a missing map key or a failed parse
    /// stops it silently, leaving GameDatas partly updated.
    /// </summary>
    public void clickedButton(string onlineImg, string eventName, string eventCount,int offlineScoreMapId,string isSpecial)
    {

        try
        {

            GAHelper.LogEvent("Start Screen - SE","Tap");
            GAHelper.LogFireBaseEvent("screen", "start_screen", "style_events");
            // The count rises before any check, so it grows even when the method later returns
            // early.
            RALVENIXGameConstants.GamePlayCount++;
            GAHelper.LogFireBaseEvent("gameplay", "gplay_count", RALVENIXGameConstants.GamePlayCount);

            GameDatas.instance.contestId = id;
            GameDatas.instance.eventName = eventName;
            GameDatas.instance.onlineInGameBG = onlineImg;
            GameDatas.instance.EventCount = eventCount;
            GameDatas.instance.MultiplayerOfflineScoreMapId = offlineScoreMapId;

            Debug.Log("Offline Score Mapping  ---> " + GameDatas.instance.MultiplayerOfflineScoreMapId.ToString());
            // The map is keyed by the offline id as text; bg_no "7" gives "BGS/backgrounds_7.jpg".
            string filePath = "BGS/backgrounds_" + (string)GameDatas.instance.multiplayer_bg_map[GameDatas.instance.MultiplayerOfflineScoreMapId.ToString()]["bg_no"] + ".jpg";
            Debug.Log("filePath::::" + filePath);
            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(filePath);
             
            GameDatas.instance.isSpecialEvent = isSpecial;

            if(GameDatas.instance.isSpecialEvent == "no")
            {
                Debug.LogError("Offline Score Map ID ------------------->"+offlineScoreMapId);
                // Entries set up by initObject pass 3 instead of 0, so this is false only for a
                // negative offline_id.
                if (offlineScoreMapId > 0)
                {

                    GameDatas.instance.MultiplayerIndex = INDEXNUM;

                   
              

                    if (GameDatas.instance.multiplayerOutFitCategory[GameDatas.instance.MultiplayerOfflineScoreMapId.ToString()] != null)
                    {

                        string hotCategory = (string)GameDatas.instance.multiplayerOutFitCategory[GameDatas.instance.MultiplayerOfflineScoreMapId.ToString()]["Hot"];
                        string[] hotCategoryIDs = hotCategory.Split(',');
                        GameDatas.instance.recommended = hotCategoryIDs;

                        hotCategory = (string)GameDatas.instance.multiplayerOutFitCategory[GameDatas.instance.MultiplayerOfflineScoreMapId.ToString()]["Perfect"];
                        string[] hotCategoryIDs1 = hotCategory.Split(',');
                        GameDatas.instance.mustHave = hotCategoryIDs1;
                    }


                    XmlNodeList NODE = GameDatas.instance.OnlineXML;

                    for (int i = 0; i < NODE.Count; i++)
                    {
                        string eventOfflineID = NODE[i].ChildNodes.Item(0).InnerText.Trim();

                        // The node's first child holds its offline id;
                        // MultiplayerOfflineScoreMapId 3 matches the node whose id is 2.
                        if ((GameDatas.instance.MultiplayerOfflineScoreMapId - 1) == int.Parse(eventOfflineID))
                        {
                            XmlNodeList NODE2 = NODE[i].ChildNodes.Item(10).ChildNodes;

                            // Integer Range excludes its upper bound, so this picks look 0 to 8
                            // from child 10; the special branch's Range(1, 10) picks keys 1 to 9.
                            int n = UnityEngine.Random.Range(0, 9);
                            // BotLook is replaced by a new one-element array, and pieces separated
                            // by '|' are added as Tables unless Contains already finds them.
                            GameDatas.instance.BotLook = new List<Table>[1];
                            GameDatas.instance.BotLook[0] = new List<Table>();

                            foreach (string s in NODE2.Item(n).InnerText.Split('|'))
                            {
                                Table t = new Table(s);
                                t.setPaths();

                                if (!GameDatas.instance.BotLook[0].Contains(t))
                                {
                                    GameDatas.instance.BotLook[0].Add(t);
                                }
                            }

                            break;
                        }
                    }
                }

                else
                {
                    // With no usable offline id the player gets the needNetwork popup, dynamic
                    // data is refreshed, and the method returns before analytics and the opponent
                    // search.
                    GameMethods.loadAdditive("PopUp", "needNetwork");
                    LoadDynamicData.dynamicData.updateMethod();
                    return;
                }
            }
            else
            {
                
                // Special events read their lists from specialEventData by contest id; without a
                // HotPerfect entry, recommended, mustHave and BotLook keep their previous values.
                if(GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["HotPerfect"] != null)
                {
                    string hotCategory = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["HotPerfect"]["Hot"];
                    string[] hotCategoryIDs = hotCategory.Split(',');
                    GameDatas.instance.recommended = hotCategoryIDs;

                    hotCategory = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["HotPerfect"]["Perfect"];
                    string[] hotCategoryIDs1 = hotCategory.Split(',');
                    GameDatas.instance.mustHave = hotCategoryIDs1;



                    int n = UnityEngine.Random.Range(1, 10);
                    string tableData= (string) GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["BotLook"][n.ToString()];
                    GameDatas.instance.BotLook = new List<Table>[1];
                    GameDatas.instance.BotLook[0] = new List<Table>();

                    foreach (string s in tableData.Split('|'))
                    {
                        Table t = new Table(s);
                        t.setPaths();

                        if (!GameDatas.instance.BotLook[0].Contains(t))
                        {
                            GameDatas.instance.BotLook[0].Add(t);
                        }
                    }
                }

             
            }

            GAHelper.LogFireBaseEvent("select_se_level", "event_name", eventName);
            // EventCount is the entry's name, which initObject sets to counter + 1, so the first
            // entry (counter 0) logs position 2.
            GAHelper.LogFireBaseEvent("select_se_level", "position", int.Parse(GameDatas.instance.EventCount) + 1);
            RALVENIXGameConstants.LEVELSTARTSOURCE = "level_select";
            GAHelper.LogEvent("SE Start - Event " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
           
            // Keeps the text after the last '/': "a/b/pic.png" gives "pic.png", and a string with
            // no '/' is kept whole since -1 + 1 is 0.
            string fileName1 = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
            Sprite sp = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName1);

            SearchOpponent.SetPlayerDetails(sp, RALVENIXGameConstants.googlePlayerName);
            SearchOpponent.SetEventDetails(txtEvent.text, txtDescription.text, winCoin.text, timeText.text, mySprite.sprite);

            

            // This check sits after the special-event branch; special events carry no offlineID,
            // so only a regular event without one gets the network prompt alone.
            if (GameDatas.instance.MultiplayerOfflineScoreMapId == 0 && GameDatas.instance.isSpecialEvent == "no")
            {
                EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
                
            }
            else
            {
                // Offline, this shows the alert and loads nothing; online, unused assets are
                // released before the opponent search scene is added.
                if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
                {
                    Resources.UnloadUnusedAssets();
                    GameMethods.loadAdditive("OpponentSearch", string.Empty);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// node holds one event's child elements and counter is its zero-based place in the list.
    /// </summary>
    public void initObject(XmlNodeList node, int counter)
    {
        try
        {
            id = int.Parse(node.Item(0).InnerText);

            // Sets the GameObject's name to the one-based position; it is parsed back below and
            // passed as eventCount on click.
            name = (counter + 1).ToString();

            INDEXNUM = counter+1;

           

           
            string eventName = node.Item(2).InnerText.Trim();
            EventInfo info = new EventInfo(MyGame.EventCategory.OnlineContest, id);
            if (info.Model_No == 0)
            {
                // Integer Range excludes 5, so a missing model number becomes 1 to 4.
                info.Model_No = UnityEngine.Random.Range(1, 5);
            }

            if (!info.isCracked)
            {
                levelCompletedImage.SetActive(false);
            }
            else
            {
                levelCompletedImage.SetActive(true);
            }

            eventName = node.Item(2).InnerText.Trim();
            txtEvent.text = eventName;

            eventName = node.Item(3).InnerText.Trim();
            txtDescription.text = eventName;

            string contestTime = node.Item(13).InnerText.Trim();
            // Convert.ToInt32 throws on non-numeric text, which jumps to the outer catch and skips
            // the rest of the setup.
            contestEndTime = Convert.ToInt32(contestTime);

            TimeSpan t = TimeSpan.FromSeconds(contestEndTime);

            // Unlike Update this ignores days, so 90000 s first shows "01:00:00" until the next
            // frame replaces it.
            string answer = string.Format("{0:00}:{1:00}:{2:00}",
                            t.Hours, t.Minutes, t.Seconds);

            timeText.text = answer;


            int totalCoins = 0;
            // Children 14 to 23 inclusive are ten amounts; ten values of 10 show 100.
            for (int i = 14; i <= 23; i++)
            {
                string s = node.Item(i).InnerText.Trim();
                totalCoins = totalCoins + Convert.ToInt32(s);
            }

            winCoin.text = (totalCoins).ToString();

            button = GetComponent<Button>();

            isSpecialEvent = node.Item(25).InnerText.Trim();

            if (isSpecialEvent == "no")
            {
                string offline_id = (string)GameDatas.instance.multiplayerOfflineScoreMap[node.Item(0).InnerText.Trim()]["offline_id"];

                Debug.Log("Fetched Offline ID --------------> " + node.Item(0).InnerText.Trim() + " : " + offline_id + "\n" + GameDatas.instance.multiplayerOfflineScoreMap.ToString());
                // A parse failure leaves info.multiplayerOfflineID untouched and sets offlineID to
                // 0, which the next check turns into 3.
                try
                {
                    offlineID = Convert.ToInt32(offline_id);
                    info.multiplayerOfflineID = offlineID;
                }
                catch
                {
                    offlineID = 0;
                }

                if (offlineID == 0)
                {
                    offlineID = 3;
                }
            }
            

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // The lambda reads the event text, name, offlineID and isSpecialEvent when
                // clicked, not when added.
                clickedButton((((XmlNode)(node.Item(11))).InnerText.Trim()), ((txtEvent.text)).ToString(), this.name, offlineID, isSpecialEvent);
            });

            // On first load the header comes from the path in child 12; later loads reuse the
            // cached sprite at this counter.
            if (OnlineEventsListsManager.instance.isFirstTimeLoading)
            {
                if (LoadPNG(node.Item(12).InnerText.Trim()) != null)
                {
                    mySprite.sprite = LoadPNG(node.Item(12).InnerText.Trim());
                    mySprite.SetNativeSize();

                    loadingText.gameObject.SetActive(false);
                    loadingAnim.SetActive(false);
                }
            }
            else
            {
                mySprite.sprite = GameDatas.instance.OnlinelevelHeaderImageArr[counter];
                mySprite.SetNativeSize();

                loadingText.gameObject.SetActive(false);
                loadingAnim.SetActive(false);
            }

            if (mySprite.sprite == null)
            {
                loadingText.gameObject.SetActive(true);
                loadingAnim.SetActive(true);
                StartDownloadingEventHeader(counter + 1);
            }

            if (!info.isCracked)
            {
                // playedEventSort is keyed by the zero-based index: "1" for an uncracked event,
                // "0" for a cracked one, and the played count rises only when the key is new, so
                // re-running does not count twice.
                if (!GameDatas.instance.playedEventSort.ContainsKey(int.Parse(name) - 1))
                {
                    GameDatas.instance.playedEventSort.Add(int.Parse(name) - 1, "1");
                }
            }
            else
            {
                if (!GameDatas.instance.playedEventSort.ContainsKey(int.Parse(name) - 1))
                {
                    GameDatas.instance.playedEventSort.Add(int.Parse(name) - 1, "0");
                    GameDatas.instance.OnlineEventPlayedCount++;
                }
            }


            GameDatas.instance.onlineImageMapping[counter + "-promo"] = mySprite;
        }
        catch (Exception e)
        {
            // An exception logs its message and leaves the entry partly set up.
            Debug.Log("Error While Initiating : " + e.Message);
        }
    }

    public void StartDownloadingEventHeader(int Index)
    {
        string url = DownloadingContent.instance.EventHeaderURL[Index - 1];
        string filePath = Application.persistentDataPath + "/online_images/promo/" + url.Substring(url.LastIndexOf('/') + 1);
        ThreadedWWW www = ThreadedWWW.GetFile(url, filePath);
        // The completion handler belongs to the main-thread handler, so it sets the sprite and
        // hides the loading UI there.
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            mySprite.sprite = LoadPNG(filePath);
            mySprite.SetNativeSize();
            loadingText.gameObject.SetActive(false);
            loadingAnim.SetActive(false);
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_GENERAL, www);
    }
    public Sprite LoadPNG(string filePath)
    {
        return SpriteXT.CreateSprite(filePath, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);
    }
    /// <summary>
    /// Returns false only when Unity reports no reachability, first showing the Android alert if
    /// showPrompt is true.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.",
    string buttonName = "OK")
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (showPrompt)
            {
                // android
                EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            }
            return false;
        }
        return true;
    }
}
