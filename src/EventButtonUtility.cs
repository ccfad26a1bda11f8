/*
 * Drives one level button in a level-select list. initObject fills the button for a zero-based
 * index, and clickedButton starts that level. Both map the index through singleplayer_levelOrder,
 * keyed by index plus one, to an event number, and both ask isActive whether the level is
 * unlocked, using shared counters in RALVENIXGameConstants and the saved EventInfo score.
 * initObject has to run before a click, because it sets the id and levelID that clickedButton and
 * isActive read. Starting a level stores its event data in GameDatas.instance, loads a background
 * and switches to the Ingame scene, while a locked level shows the manager's oops panel.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MyGame;
using Prime31;
using UnityEngine.SceneManagement;

public class EventButtonUtility : MonoBehaviour
{
    private Button button;
    public Image mySprite;
    public GameObject levelCompletedImage;
    public GameObject inActivePanel;
    public GameObject scorePatch;
    public Text txtEvent;
    public Text txtDescription;
    public Text txtScore;
    private MainMenuScript parentScript;
    /// <summary>
    /// id is the zero-based position of the button in the list, and levelID is the event number
    /// looked up for it, which selects the localization keys, the EventInfo record and the header
    /// image.
    /// </summary>
    private int id;
    private int levelID;
    public Text levelNo;

    void Start()
    {
    }

    public void clickedButton()
    {
        try
        {
      
           
            if (isActive())
            {

				// Levels past the first GracePlay ones need a connection. Passing false suppresses
				// the alert, so the grace play panel is shown instead. With GracePlay 3 and id 3,
				// level 4 is greater than 3, so while offline the panel opens.
				if ((id + 1) > RALVENIXGameConstants.GracePlay && !NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
				{
					GameMethods.loadAdditive("PopUp", "gracePlayPanel");
				}
				else
				{
				    GAHelper.LogFireBaseEvent("screen", "start_screen", "style_diary");
				    GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
				    GAHelper.LogFireBaseEvent("start_level", "Level", id + 1);
				    GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
				    GAHelper.LogFireBaseEvent("start_level", "source", "level_select");
				    GAHelper.LogFireBaseEvent("start_level", "event_name", txtEvent.text.ToString());

				    // contestId keeps the list position, while SinglePlayerEventID gets the event
				    // number from the same one-based string lookup that initObject uses.
				    RALVENIXGameConstants.GamePlayCount++;
					GameDatas.instance.contestId = id;
					int order = (int)GameDatas.instance.singleplayer_levelOrder[(id + 1).ToString()]["event_no"];
					GameDatas.instance.SinglePlayerEventID = order;

					// The outfit table is keyed by event number plus one. Its Hot and Perfect
					// entries are comma-separated strings, split into the recommended and mustHave
					// arrays. If there is no entry, both arrays keep their earlier values.
					if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null)
					{
						
						var rew = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
						var myr = rew.Split(',');
						GameDatas.instance.recommended = myr;
						rew = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
						var myr1 = rew.Split(',');
						GameDatas.instance.mustHave = myr1;
					}
					string s;
					// The background name also uses event number plus one, so event 4 loads
					// "BGS/backgrounds_5.jpg". Unused assets are unloaded only after bgSpt holds
					// the new image.
					s="BGS/backgrounds_"+(GameDatas.instance.SinglePlayerEventID+1)+".jpg";
					RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(s);
					Resources.UnloadUnusedAssets();

					GameMethods.changeScene("Ingame", MenuStates.InGameOfflineMenu.ToString(), "Scene");
				}

            }

            else
            {
                // Locked levels do not start; the manager shows its oops panel instead.
                OfflineEventsListsManager.instance.displayOopsPanel();
            }


        }
        catch
        {

        }

    }

    private bool isActive()
    {
        // A Model_No of 0 is replaced on this object: the first button gets 3, and the others get
        // a random value from 1 to 4, because the integer Range excludes its upper bound.
        EventInfo eventObj = new EventInfo(EventCategory.StyleDiary, levelID);
        if (eventObj.Model_No == 0)
        {
            if (id == 0)
            {
                eventObj.Model_No = 3;
            }
            else
            {
                eventObj.Model_No = UnityEngine.Random.Range(1, 5);
            }
            
        }
        // A level counts as unlocked if its index is at most LevelsPlayed, if it is below the
        // default unlocked count, or if its event already has a positive score. With LevelsPlayed
        // 2, ids 0 to 2 are active.
        if (id <= RALVENIXGameConstants.LevelsPlayed || id < RALVENIXGameConstants.defaultLevelsUnlocked || eventObj.score > 0)
        {
            return true;
        }
        return false;
    }


    public void initObject(int indexNum)
    {
        try
        {

            id = indexNum;
            Debug.Log("Call for  : " + id);
            // The label is always two digits: index 4 shows "05" and index 9 shows "10".
            if (indexNum < 9)
            {
                levelNo.text = "0" + (indexNum + 1);
            }
            else
            {
                levelNo.text = "" + (indexNum + 1);
            }





            int order = (int)GameDatas.instance.singleplayer_levelOrder[(indexNum + 1).ToString()]["event_no"];
            levelID = order;
            txtEvent.text = string.Empty;
            txtDescription.text = string.Empty;
            // The texts are cleared and their localization keys are switched to this event.
            // Deactivating and then reactivating the objects makes Unity run their components'
            // enable callbacks again after the key change.
            txtEvent.GetComponent<TextLocalize>().key = "eventname_" + levelID;
            txtDescription.GetComponent<TextLocalize>().key = "eventdescription_" + levelID;
            txtEvent.gameObject.SetActive(false);
            txtDescription.gameObject.SetActive(false);
            txtEvent.gameObject.SetActive(true);
            txtDescription.gameObject.SetActive(true);

            EventInfo eventObj = new EventInfo(EventCategory.StyleDiary, levelID);
            // Default-unlocked levels, except the last of them, are marked complete with score 0
            // if not yet cracked, and LevelsPlayed is raised. With defaultLevelsUnlocked 3, this
            // applies to ids 0 and 1.
            if (id < RALVENIXGameConstants.defaultLevelsUnlocked - 1 && !eventObj.isCracked)
            {
                RALVENIXGameConstants.LevelsPlayed++;
                eventObj.levelComplete(0);
            }
            // The score patch stays visible only for a cracked event with a positive score, and
            // the completed image is hidden on every path.
            if (!eventObj.isCracked)
            {
                levelCompletedImage.SetActive(false);
                scorePatch.SetActive(false);
            }
            else
            {

                scorePatch.SetActive(true);
                if (eventObj.score <= 0)
                {
                    levelCompletedImage.SetActive(false);
                    scorePatch.SetActive(false);
                }
                else
                {
                    txtScore.text = eventObj.score.ToString();
                    levelCompletedImage.SetActive(false);
                }

            }


            // The inactive overlay covers the button unless the level is unlocked or already
            // scored.
            if (isActive() || eventObj.score > 0)
            {
                inActivePanel.SetActive(false);
            }
            else
            {
                inActivePanel.SetActive(true);
            }

            // The header image array is indexed by the event number, not by the list position.
            mySprite.sprite = OfflineEventsListsManager.instance.OfflinelevelHeaderImageArr [levelID];
            mySprite.SetNativeSize();

        }
        catch
        {

        }

    }

    void onClickShowUnlockNotice()
    {
        OfflineEventsListsManager.instance.displayOopsPanel();
    }
    /// <summary>
    /// Reads the file bytes into a placeholder 2x2 texture, which LoadImage resizes, and wraps it
    /// in a sprite with a centred pivot. Returns null when the file does not exist.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;

        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }
        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        return null;
    }

    /// <summary>
    /// Returns false whenever the device reports no reachability, whether or not an alert is shown,
    /// and true otherwise.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK")
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogError("Showing network prompt : " + showPrompt);
            if (showPrompt)
            {
                // The alert text follows currentLanguage, and any code not listed falls back to
                // English.
                switch (RALVENIXGameConstants.currentLanguage)
                {
                    case 1://fr
                        EtceteraAndroid.showAlert("PAS DE CONNEXION INTERNET.", "VOUS N'ÊTES PAS CONNECTÉ À INTERNET. RÉESSAYEZ PLUS TARD.", "OK!");
                        break;
                    case 0://eng
                        EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OKAY!");
                        break;
                    case 5://german
                        EtceteraAndroid.showAlert("KEIN INTERNET.", "DU HAST KEINE VERBINDUNG ZUM INTERNET. VERSUCH ES SPÄTER NOCH EINMAL.", "OK!");
                        break;
                    case 2://italian
                        EtceteraAndroid.showAlert("NIENTE CONNESSIONE INTERNET", "NON SEI CONNESSO A INTERNET. PROVA PIU' TARDI.", "OKAY!");
                        break;
                    case 3://spanish
                        EtceteraAndroid.showAlert("NO HAY CONEXIÓN A INTERNET", "NO ESTÁS CONECTADO A INTERNET. VUELVE A INTENTARLO", "¡DE ACUERDO!");
                        break;
                    case 4://portuguese
                        EtceteraAndroid.showAlert("SEM CONEXÃO COM A INTERNET.", "VOCÊ NÃO ESTÁ CONECTADO À INTERNET. TENTE MAIS TARDE.", "OK!");
                        break;
                    case 6://indonesian
                        EtceteraAndroid.showAlert("KONEKSI INTERNET TIDAK ADA.", "KAMU BELUM TERKONEKSI KE INTERNET! SILAKAN MENCOBA BEBERAPA SAAT LAGI!", "OK!");
                        break;
                    case 7://russian
                        EtceteraAndroid.showAlert("НЕТ ПОДКЛЮЧЕНИЯ К ИНТЕРНЕТУ.", "ВЫ НЕ ПОДКЛЮЧЕНЫ К ИНТЕРНЕТУ. ПОПРОБУЙТЕ ПОЗЖЕ.", "ОКЕЙ!");
                        break;
                    case 8://turkish
                        EtceteraAndroid.showAlert("İNTERNET BAĞLANTISI YOK.", "İNTERNETE BAĞLI DEĞİLSİN. DAHA SONRA TEKRAR DENE.", "TAMAM!");
                        break;
                    case 9://japanese
                        EtceteraAndroid.showAlert("インターネット接続はありません。", "あなたはインターネットに接続されていません。あとでもう一度試してみてください。", "はい！");
                        break;
                    case 10://chinese
                        EtceteraAndroid.showAlert("无法连接网络。", "无法连接网络。 请稍后再试。", "好的！");
                        break;
                    default:
                        EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
                        break;

                }
            }
            return false;
        }
        return true;
    }
}
