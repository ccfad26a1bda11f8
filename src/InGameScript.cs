/*
 * Runs the dress-up play screen, from loading the level to submitting the finished look. Awake
 * builds the EventInfo `myEvent`, which holds the chosen item for each clothing category. Start
 * reads the event's XML row, creates the side category buttons and starts ActualImageLoader, which
 * redraws every SpriteRenderer layer from the paths stored in `myEvent`. A side-button click goes
 * through performSideCanvasClick and getMySubCategories to build the lower tabs; a tab click goes
 * through performLowerCanvasClick to loadMyThumbNails, which fills paged thumbnail panels from
 * cached shuffled lists. A thumbnail click reaches takeActionFromThumbnail, which records the item
 * and reloads the layers, while unlockSpecificItem spends coins on locked items and waitAndNext
 * checks the look before one of the two upload coroutines posts a screenshot and score and changes
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using MyGame;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

/// <summary>
/// Awake stores this component in the static `instance`. Several methods read state through
/// `instance` rather than `this`; both are the same object once Awake has run.
/// </summary>
public class InGameScript : MonoBehaviour
{
    /// <summary>
    /// Set by loadMyThumbNails to the bundled item count of the category being browsed. It is
    /// static, so the last value is shared by every reader and lasts beyond this object's lifetime.
    /// </summary>
    public static int availableItem = 1;
    public static List<String> unlockItem = new List<string>();

    /// <summary>
    /// Each `sel`/`unS` pair is passed to one side button by addSideButton, selected sprite first,
    /// so a category button can swap between its two looks.
    /// </summary>
    public Sprite unSDress, selDress, unSTop, selTop, unSPant, selPant, unSShoes,
    selShoes, unSBag, selBag, unSHair, selHair, unSAccessory, selAccessory,
    unSBeach, selBeach, unSJewellery, selJewellery;

    /// <summary>
    /// //******for props****////
    /// </summary>
    public Sprite unSProp, selProp;
    /// <summary>
    /// Eyes and lips button sprites follow the same selected/unselected pairing that addSideButton
    /// uses for the clothing categories.
    /// </summary>
    public Sprite unSEyes, selEyes, unSLips, selLips;
    /// <summary>
    /// `sidePanel` receives one `sideButtonPrefab` per event category. `lowerTabPanel` receives the
    /// `lowerTabPrefab` tabs, which are destroyed and rebuilt on every side click.
    /// `lowerContentPanel` is cloned once per page of thumbnails.
    /// </summary>
    public GameObject sidePanel, sideButtonPrefab, lowerTabPanel, lowerTabPrefab, lowerContentPanel, inGameTipPanel;
    /// <summary>
    /// `lowerThumbPrefab` is used both for item thumbnails and for colour swatches in the
    /// multi-colour panel. `shiftableContainer` is moved lower for Shoes and Prop, whose thumbnails
    /// sit in a single row.
    /// </summary>
    public GameObject lowerThumbPrefab, uiPanel, previewPanel, sharePanel, perfectSnapPanel, cameraEffect, shiftableContainer, timeRestylePanel,
    lockedPopUpPanel, lockedPopUpShoePanel, multiColorPanel, multiColorContent, finishStylingPopUp, permissionPopup, otherCategoryPanel;
    /// <summary>
    /// One renderer per drawn layer. Some categories have alternates (dress/hijab dress,
    /// pant/skirt, shoes/long shoes and four accessory renderers) that ActualImageLoader enables
    /// one at a time. `inner_top`, `inner_bottom` and the `default_*` renderers are base layers
    /// that are hidden while a garment covers them.
    /// </summary>
    public SpriteRenderer inGameBG, dressSprite, dressHijabSprite, accessoryHijabSprite, topSprite, pantSprite, pantSkirtSprite, shoesSprite, longshoesSprite, bagSprite, hairSprite,
    accessoryBodySprite, accessorySprite, accessoryFaceSprite, beachSprite, jewellerySprite, inner_top, inner_bottom, default_shoe, default_hair, model_face, model_body,
    //******for props****////
    propSprite;
    /// <summary>
    /// ///*****for eyes****///
    /// </summary>
    public SpriteRenderer eyesSprite, lipsSprite, default_eyes, default_lips;

    /// <summary>
    /// Online events write plain strings into the `*Online` texts, while single-player events drive
    /// `txtEventName` and `txtDetails` through TextLocalize keys. The locked and not-enough-coin
    /// texts are rewritten by displayLockedScreen and displayNotEnoughCoin.
    /// </summary>
    public Text txtEventName, txtEventNameOnline, txtClientName, txtDetails, txtDetailsOnline, lockedScoreShoeTxt, lockedShoeText, lockedScoreTxt, notEnoughShoeText, notEnoughCoinText,
    lockedText, submitButton, submitButtonOnline, noItem, totalCoinText;
    /// <summary>
    /// `mainCamera` frames the whole model and `zoomedCamera` is switched on for Eyes and Lips.
    /// `screenShotCam` is enabled only while getScreenShotBytes renders the upload image.
    /// </summary>
    public Camera mainCamera, zoomedCamera, screenShotCam;
    public Button buyNow, buyNowShoe, buyCoin, buyCoinShoe, PreviewButton, PreviewButtonGrey, ButtonClear;
    /// <summary>
    /// `currentItem` is matched against each table row's `scoreMap` in unlockSpecificItem and sent
    /// as the item id to the inventory endpoint and to analytics.
    /// </summary>
    public string currentItem, ImageSharingPath;
    /// <summary>
    /// The price of the locked item shown in the popup. unlockSpecificItem subtracts it from the
    /// coin balance, and the analytics events report it.
    /// </summary>
    public int unlockCoin;
    /// <summary>
    /// Copied from `myEvent.currentCat` when the lock popup or the other-category popup closes.
    /// addLowerButton uses it to know which layer to strip when a locked item is still being worn.
    /// </summary>
    public Category currentCategory;
    /// <summary>
    /// Categories listed in the event's XML row, in that order. Side buttons are created in this
    /// order, and waitAndNext checks it to decide which garments a look must contain.
    /// </summary>
    public List<Category> ItemCategory;
    /// <summary>
    /// Rebuilt as an empty list on each loadMyThumbNails call and filled with the thumbnails of the
    /// current tab.
    /// </summary>
    public List<GameObject> thumbnailsGameObject;
    public List<int> myScores;
    /// <summary>
    /// Localization key given to `shareText` by showFinishStyleAlert. The Share flow sets it to
    /// "sharelook"; Perfect Snap and Send To Client set "completelook".
    /// </summary>
    public string sharekeytext = "completelook";

    /// <summary>
    /// Lower tabs for the current side category, rebuilt by getMySubCategories.
    /// </summary>
    private List<SubCategory> mySubcat;
    /// <summary>
    /// Assigned in Awake. Every call through `InGameScript.instance` reaches the most recently
    /// awakened screen.
    /// </summary>
    public static InGameScript instance;
    /// <summary>
    /// `myEvent` holds the player's look. `botEvent` is built only for online contests and holds
    /// the opponent's look that uploadPicOnServer scores against.
    /// </summary>
    public EventInfo myEvent, botEvent;
    public Animator anim, panelAnim;
    /// <summary>
    /// `layerCategory` holds the last result of Item(), and ActualImageLoader uses it to pick which
    /// alternate renderer receives a sprite. `eventCategory` starts as the event's style from the
    /// XML, but getMySubCategories resets it on every normal side click, to "Casual" for Prop and
    /// to `EventType` otherwise.
    /// </summary>
    public string type, layerCategory, EventType, eventCategory, styleTip, EventName;
    /// <summary>
    /// `tempCnt` and `panelCounter` are the paging counters that incrementCount advances as
    /// thumbnails are added. performLowerCanvasClick resets them before every reload.
    /// </summary>
    public int element, tempCnt, panelCounter, row, lockedItemID, thumbInPanel;
    public string thumbCategory = string.Empty;
    public GameObject ParentThumbPanel, okayButton, continueButton, downloadButton;
    /// <summary>
    /// One content panel per page of thumbnails. loadMyThumbNails replaces the array when the tab
    /// has items and only empties the old panels when it has none.
    /// </summary>
    public GameObject[] ThumbcontentHolderArr;
    public int currentItemIndex = 0;
    /// <summary>
    /// `lockedItemApplied` is set when the lock popup is closed without buying, so the next tab
    /// rebuild removes the locked item. `IsHijabApplied` (from an accessory) and
    /// `IsHijabDressApplied` (from a dress) make ActualImageLoader hide the hair and the jewellery.
    /// </summary>
    public bool lockedItemApplied, IsHijabApplied, IsHijabDressApplied;

    /// <summary>
    /// Static flags, so each hijab alert appears at most once while its flag stays set. This is on
    /// top of the per-alert limit of three counted in RALVENIXGameConstants.
    /// </summary>
    public static bool hijabAlertShownForHair, hijabAlertShownForJewellery, hijabAlertShownForAccessory, hijabAlertShownForDress;
    /// <summary>
    /// `submitCreation` and `IsSubmitting` are raised by waitAndNext and lowered again whenever the
    /// look is incomplete or the action is not a submission. uploadPicOnServer sends the image only
    /// while `IsSubmitting` is true.
    /// </summary>
    public bool submitCreation = false, IsSubmitting = false, hotTagShown = false,
    mustHaveTagShown = false, recommendedTagShown = false, isItemLocked = false;
    public float scoreMultiplier;
    public Text shareText, permissionText1, permissionText2;
    /// <summary>
    /// These two lists are the only cached tab lists created at declaration; the others stay unset
    /// until loadMyThumbNails fills them.
    /// </summary>
    public List<Table> propClosetTab = new List<Table>(), lipsClosetTab = new List<Table>();


    /// <summary>
    /// One flag per category and tab ("Shop" or closet). Once set, loadMyThumbNails reuses the
    /// cached shuffled list, so the order stays stable while browsing. unlockSpecificItem clears
    /// them all so the lists are rebuilt with the new lock states.
    /// </summary>
    public bool accessoryShuffledShop, accessoryShuffledCloset, dressShuffledShop, dressShuffledCloset, jewellShuffledShop, jewellShuffledCloset,
    pantShuffledShop, pantShuffledCloset, shoesShuffledShop, shoesShuffledCloset, topShuffledShop, topShuffledCloset, beachShuffledShop, beachShuffledCloset,
    bagShuffledShop, bagShuffledCloset, propShuffledShop, propShuffledCloset;
    /// <summary>
    /// ///*****for eyes****///
    /// </summary>
    private bool isZoomedCamera;
    public bool eyesShuffledShop, eyesShuffledCloset, lipsShuffledShop, lipsShuffledCloset;
    /// <summary>
    /// Exposes whether loadMyThumbNails last switched to the zoomed camera (Eyes and Lips), so
    /// hidePreviewPanel can restore the same camera.
    /// </summary>
    public bool getIsZoomed()
    {
        return isZoomedCamera;
    }
    /// <summary>
    /// Compared with "Prop" in getMySubCategories to force the Casual tab for props. It is not
    /// assigned in this class.
    /// </summary>
    public string CANVASOPTION;
    /// <summary>
    /// Cached tab lists filled by loadMyThumbNails through shuffleList, one per category and tab.
    /// Hair has no cache and is reloaded unshuffled on each visit.
    /// </summary>
    public List<Table> accessoryShopTab, accessoryClosetTab,
    dressShopTab, dressClosetTab,
    jewellShopTab, jewellClosetTab,
    pantShopTab, pantClosetTab,
    shoesShopTab, shoesClosetTab,
    TopShopTab, TopClosetTab,
    beachShopTab, beachClosetTab,
    bagShopTab, bagClosetTab,
    propShopTab,
    eyesShopTab, eyesClosetTab,
    lipsShopTab;


    /// <summary>
    /// Holds the level timer. Start or hideTipPanel starts it, waitAndNext reads the remaining
    /// time, and onClickSendToClient reads its time-out popup state.
    /// </summary>
    public TimeKeeper timeKeep;
    public IngameCoinStore ingameCoinStore;
    public GameObject tipPanelStartButton;
    public Text tipPanelTimeDetails;
    /// <summary>
    /// Its PopUp is repositioned by showTogglePreviewLockPopup depending on the current category.
    /// </summary>
    public TogglePreviewLockedPopup togglePreviewLockPopup;
    public GameObject PurchaseCoinPopup;
    public Text PurchaseCoinText;
    /// <summary>
    /// uploadPicOnServer disables these four buttons while it submits and enables them again
    /// afterwards. btnScreenshot is also disabled by SaveImage until the Perfect Snap panel
    /// appears.
    /// </summary>
    public Button btnSendToClient, btnRestyle, btnScreenshot, btnShare;

    /// <summary>
    /// scoreMap of the item that opened the other-category popup, reused by the yes/no handlers so
    /// both answers report the same asset.
    /// </summary>
    public string GA_ITEMUSED;
    public UniShare uni;
    /// <summary>
    /// One flag per category, set when a single-player pick does not match the event's style. The
    /// indices are 0 Accessory, 1 Bag, 2 Beach, 3 Dress, 4 Jewellery, 5 Pant, 6 Shoes, 7 Top.
    /// </summary>
    public bool[] otherCategoryItemApplied = new bool[8];

    /// <summary>
    /// Runs before Start and resets the per-level state: the time-up flag, time spent, purchased
    /// time and the submit flags. It then publishes `instance` and builds the event data that every
    /// later method reads.
    /// </summary>
    private void Awake()
    {
        RALVENIXGameConstants.showTimeUpLoseScreen = false;
        GameDatas.instance.timeSpent = 0;
        RALVENIXGameConstants.purchasedTime = 0;
        submitCreation = false;
        IsSubmitting = false;
        // Set before the events are built, because the bot loop below writes through `instance`.
        instance = this;

        // An online contest builds the player's event and a bot event for the same contest id.
        // Each row of the first BotLook set is applied to the bot through setValues; any
        // exception, such as an empty BotLook, is swallowed and the bot keeps its constructed
        // state.
        if (GameDatas.instance.onlineContest)
        {
            myEvent = new EventInfo(EventCategory.OnlineContest, GameDatas.instance.contestId);
            botEvent = new EventInfo(EventCategory.BotLook, GameDatas.instance.contestId);
            try
            {
                foreach (Table t in GameDatas.instance.BotLook[0])
                {
                    instance.botEvent.setValues(t);
                }
            }
            catch
            {
            }
        }
        else
        {
            // Single-player mode uses the chosen diary level. A Model_No of 0 is replaced by 3, so
            // loadModel always has a model sprite to load.
            myEvent = new EventInfo(EventCategory.StyleDiary, GameDatas.instance.SinglePlayerEventID);
            if (myEvent.Model_No == 0)
                myEvent.Model_No = 3;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Frees assets left unused by the previous scene before the many layer sprites are loaded.
        Resources.UnloadUnusedAssets();
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }

        // An empty EventCount would make the many int.Parse(EventCount) analytics calls throw, so
        // online play starts it at "0".
        if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty)
            GameDatas.instance.EventCount = "0";
        
        // The tip panel's first child holds the animator that HidingPanel plays; the camera-flash
        // animator is used by takeScreenShot.
        panelAnim = inGameTipPanel.transform.GetChild(0).GetComponent<Animator>();
        anim = cameraEffect.GetComponent<Animator>();
        // setEventDetails runs first so `eventCategory`, `EventType` and `EventName` are filled
        // before getMyCategories clicks the first side button.
        setEventDetails();
        getMyCategories();
        putbg();
        totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();

        // On the first visit to a level, the tip panel is shown before the level is marked as
        // started. showTipPanel therefore still sees a fresh level, shows the start button and the
        // full multiplayer time, and the timer starts only when the panel is closed. On later
        // visits the timer resumes at once.
        if (!UserPrefs.isLevelStarted(GameDatas.instance.contestId))
        {
            showTipPanel();
            UserPrefs.setLevelWasStarted(GameDatas.instance.contestId);
        }
        else
        {
            timeKeep.StartTimer();
        }

        // loadActualImages starts a coroutine that runs up to its first yield immediately.
        // loadModel then sets the body sprite in the same frame.
        loadActualImages();
        loadModel();

        // Online contests show `submitButtonOnline` and hide `submitButton`. The label text comes
        // from `currentLanguage`, and any unlisted language falls back to English.
        if (GameDatas.instance.onlineContest)
        {
            submitButton.gameObject.SetActive(false);
            submitButtonOnline.gameObject.SetActive(true);
            if (RALVENIXGameConstants.currentLanguage == 1)
            {
                submitButton.text = "SOUMETTRE LE LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 0)
            {
                submitButton.text = "SUBMIT LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 5)
            {
                submitButton.text = "STYLING EINSENDEN";
            }
            else if (RALVENIXGameConstants.currentLanguage == 2)
            {
                submitButton.text = "INVIA IL LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 3)
            {
                submitButton.text = "ENTREGAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 4)
            {
                submitButton.text = "ENVIAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 6)
            {
                submitButton.text = "AJUKAN LOOK INI";
            }
            else
            {
                submitButton.text = "SUBMIT LOOK";
            }
        }
        else
        {
            submitButton.gameObject.SetActive(true);
            submitButtonOnline.gameObject.SetActive(false);
            if (RALVENIXGameConstants.currentLanguage == 1)
            {
                submitButton.text = "SOUMETTRE LE LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 0)
            {
                submitButton.text = "SUBMIT LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 5)
            {
                submitButton.text = "STYLING EINSENDEN";
            }
            else if (RALVENIXGameConstants.currentLanguage == 2)
            {
                submitButton.text = "INVIA IL LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 3)
            {
                submitButton.text = "ENTREGAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 4)
            {
                submitButton.text = "ENVIAR LOOK";
            }
            else if (RALVENIXGameConstants.currentLanguage == 6)
            {
                submitButton.text = "AJUKAN LOOK INI";
            }
            else
            {
                submitButton.text = "SUBMIT LOOK";
            }
        }

        // Music depends on whether the event was already cracked (ingame1) or not (ingame2); the
        // same choice is repeated after a Perfect Snap.
        if (myEvent.isCracked)
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame1);
        }
        else
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame2);
        }
        // Logged once per screen entry, both as a plain event and as a rich event.
        GAHelper.LogEvent("Start Screen", "Tap");

        GAHelper.LogRichEvent("Start Screen");
        lockedPopUpPanel.SetActive(false);
        // GameObject.Find only returns active objects, so this line assumes LowerDesignPanel is
        // active in the scene; its first child is re-shown alongside hiding both lock popups.
        GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        lockedPopUpShoePanel.SetActive(false);
    }
    /// <summary>
    /// Loads the body sprite from "All_Character/Model_" plus the event's model number; Model_No 5,
    /// for example, loads "All_Character/Model_5". Models above 3 also replace the default lips
    /// with the dark-lips sprite. ButtonClear is hidden because no accessory or jewellery is
    /// selected at this point.
    /// </summary>
    public void loadModel()
    {
        ButtonClear.gameObject.SetActive(false);
        Transform currentImage = model_face.gameObject.transform.parent;

        model_body.sprite = ResourceLoader.Load("All_Character/Model_" + myEvent.Model_No);

        if (myEvent.Model_No > 3)
        {
            default_lips.sprite = ResourceLoader.Load("All_Character/Model_lips_dark");
        }

    }
    /// <summary>
    /// Removes the stored accessory or jewellery choice by setting the current category's index to
    /// -1, the value getDressIndex returns for "nothing chosen". It then blanks the matching
    /// renderers. Any other category only has its stored value reset.
    /// </summary>
    public void ClearAccessory()
    {
        myEvent.setValues(myEvent.currentCat, -1);
        switch (myEvent.currentCat)
        {
            case Category.Accessory:
                {
                    // All four accessory renderers are blanked because an accessory may sit on any
                    // of them, depending on its layer category.
                    accessorySprite.sprite = null;
                    accessoryBodySprite.sprite = null;
                    accessoryFaceSprite.sprite = null;
                    accessoryHijabSprite.sprite = null;
                    IsHijabApplied = false;
                    if (IsHijabApplied)
                    {
                        default_hair.enabled = false;
                        hairSprite.enabled = false;
                    }
                    else
                    {
                        // Hair falls back to hairSprite when a hairstyle is loaded, otherwise to
                        // default_hair, the same rule ActualImageLoader applies at its end.
                        hairSprite.enabled = true;
                        if (hairSprite.sprite != null)
                        {
                            default_hair.enabled = false;
                        }
                        else
                        {
                            default_hair.enabled = true;
                        }
                    }
                }
                break;
            case Category.Jewellery:
                {
                    jewellerySprite.sprite = null;
                }
                break;
            default:
                break;

        }
        // The Clear button is hidden and the normal Preview button restored, since an empty slot
        // cannot be a locked item.
        ButtonClear.gameObject.SetActive(false);

        PreviewButton.gameObject.SetActive(true);
        PreviewButtonGrey.gameObject.SetActive(false);

    }


    /// <summary>
    /// Entry point for a locked thumbnail. Opaque white is passed as the overlay, which leaves the
    /// sprite untinted, and isLocked is set so the item is treated as a try-on.
    /// </summary>
    public void takeActionFromLockedThumbnail(Table t)
    {
        takeActionFromThumbnail(t, new Color(1f, 1f, 1f, 1f), true);
    }

    /// <summary>
    /// Entry point for an unlocked thumbnail: no tint and not locked.
    /// </summary>
    public void takeActionFromThumbnail(Table t)
    {
        takeActionFromThumbnail(t, new Color(1f, 1f, 1f, 1f), false);
    }

    /// <summary>
    /// Tints the category's renderer with `overlay`, records the item in myEvent and reloads every
    /// layer. In single-player mode, a garment whose category string differs from `eventCategory`
    /// opens the other-category popup and sets its slot in otherCategoryItemApplied. For example, a
    /// "Party" dress picked in a "Formal" event sets slot 3.
    /// </summary>
    public void takeActionFromThumbnail(Table t, Color overlay, bool isLocked)
    {
        switch (t.getCategory())
        {
            case Category.Accessory:
                {
                    accessorySprite.color = overlay;
                    // Only accessories and jewellery can be cleared individually, so the Clear
                    // button is shown for these two categories.
                    ButtonClear.gameObject.SetActive(true);
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[0] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[0] = false;
                    }
                }
                break;

            case Category.Bag:
                {
                    bagSprite.color = overlay;
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[1] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[1] = false;
                    }
                }
                break;

            case Category.Beach:
                {
                    beachSprite.color = overlay;
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[2] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[2] = false;
                    }
                }
                break;

            case Category.Dress:
                {
                    dressSprite.color = overlay;
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[3] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[3] = false;
                    }
                }
                break;

            // Hair, Prop, Eyes and Lips are only tinted; they never open the other-category popup.
            case Category.Hair:
                {
                    hairSprite.color = overlay;
                }
                break;

            case Category.Jewellery:
                {
                    jewellerySprite.color = overlay;
                    ButtonClear.gameObject.SetActive(true);
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[4] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[4] = false;
                    }
                }
                break;

            case Category.Pant:
                {
                    pantSprite.color = overlay;
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[5] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[5] = false;
                    }
                }
                break;

            case Category.Shoes:
                {
                    shoesSprite.color = overlay;
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[6] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[6] = false;
                    }
                }
                break;

            case Category.Top:
                {
                    topSprite.color = overlay;
                    if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
                    {
                        otherCategoryPanel.SetActive(true);
                        otherCategoryItemApplied[7] = true;
                    }
                    else
                    {
                        otherCategoryItemApplied[7] = false;
                    }
                }
                break;
            case Category.Prop:
                {
                    propSprite.color = overlay;
                }
                break;
            case Category.Eyes:
                {
                    eyesSprite.color = overlay;
                }
                break;
            case Category.Lips:
                {
                    lipsSprite.color = overlay;
                }
                break;
            default:

                break;
        }
        // While the popup is showing, the item's scoreMap is kept in GA_ITEMUSED so the later
        // yes/no handlers report the same asset.
        if (otherCategoryPanel.activeSelf)
        {
            GAHelper.LogFireBaseEvent("incorrect_item_Popup_seen", "level", (GameDatas.instance.contestId + 1));
            GA_ITEMUSED = t.scoreMap;
            GAHelper.LogFireBaseEvent("incorrect_item_Popup_seen", "assest_id", t.scoreMap);
        }
        // The locked flag and the stored choice are updated before loadActualImages, because the
        // loader draws from myEvent's paths.
        isItemLocked = isLocked;
        myEvent.setValues(t);
        loadActualImages();
    }

    /// <summary>
    /// The loader is a coroutine so it can wait on ResourceLoader between layers. A second call can
    /// start while an earlier load is still running.
    /// </summary>
    public void loadActualImages()
    {
        StartCoroutine(ActualImageLoader());
    }
    /// <summary>
    /// Loads the images off to the mock clothes
    /// </summary>
    /// <returns>The actual image.</returns>
    IEnumerator ActualImageLoader()
    {
        // Each category follows the same steps. It reads the path stored in myEvent, takes the
        // file name after the last '/', and splits it on '_'; a name ending "Dress_12" gives
        // myArr[0] "Dress" and myArr[1] "12". Index 0 means nothing is chosen and the layer is
        // skipped. Indices up to the category count come from ResourceLoader.Load, and higher ones
        // come from loadPersistantFile with the target renderer. A file name with no number after
        // '_' makes int.Parse throw.
        ResourceLoader res = new ResourceLoader();
        string path = myEvent.getPath(Category.Dress);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);
            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None); ;
            if (!int.Parse(myArr[1]).Equals(0))
            {
                // Waits for ResourceLoader's loader on this path before the sprite is assigned.
                // For the Dress category, Item() then looks up the layer type "dress" and item 12
                // in the layer XML.
                yield return res.Loader(path);
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
                // The dress order is reset to 7 on each load, because the stockings branch lowers
                // it to 1 so stockings draw beneath the other layers.
                dressSprite.sortingOrder = 7;

                // A hijab-type dress is drawn on dressHijabSprite and sets IsHijabDressApplied.
                // That flag later hides hair and jewellery and blanks every accessory renderer.
                if (layerCategory == "hijab")
                {
                    IsHijabDressApplied = true;
                    // Example: with dressCount 40, dress 12 loads from bundled resources, while
                    // dress 41 is read from the downloaded files.
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressHijabSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        dressHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, dressHijabSprite);

                    }
                    dressSprite.enabled = false;
                    dressHijabSprite.enabled = true;
                }
                else if (layerCategory == "stockings")
                {
                    IsHijabDressApplied = false;
                    dressSprite.enabled = true;
                    dressHijabSprite.enabled = false;
                    dressSprite.sortingOrder = 1;
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(path, dressSprite);
                    }
                }
                else
                {
                    IsHijabDressApplied = false;
                    dressSprite.enabled = true;
                    dressHijabSprite.enabled = false;

                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(path, dressSprite);
                    }
                }

                // dressCords is keyed by the file name and gives x_pos, y_pos and scale. They are
                // copied to both dress renderers, so switching between the normal and hijab
                // renderer keeps the same placement.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    dressHijabSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    dressHijabSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    dressSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    dressSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    // The inner layers are hidden only when a dress sprite was actually assigned;
                    // a failed load leaves them visible.
                    if (dressSprite.sprite != null)
                    {
                        inner_top.enabled = false;
                        inner_bottom.enabled = false;
                    }

                }

                // Releases the loader's sprite before the next category reuses the same
                // ResourceLoader.
                res.ClearSprite();
            }
        }

        // Tops follow the dress steps with one renderer. A loaded top hides only inner_top.
        path = myEvent.getPath(Category.Top);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                yield return res.Loader(path);
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.topCount)
                {
                    topSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    topSprite.sprite = ResourceLoader.loadPersistantFile(path, topSprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    topSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    topSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                if (topSprite.sprite != null)
                {
                    inner_top.enabled = false;
                }
                res.ClearSprite();
            }
        }

        // For pants, Item() runs before the zero check, so layerCategory is refreshed even for an
        // empty slot. "skirt" uses pantSkirtSprite, "stockings" drops pantSprite to order 1, and
        // anything else uses pantSprite at order 4.
        path = myEvent.getPath(Category.Pant);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
            if (!int.Parse(myArr[1]).Equals(0))
            {
                pantSprite.sortingOrder = 4;
                if (layerCategory == "skirt")
                {
                    yield return res.Loader(path);
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSkirtSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSkirtSprite);

                    }
                    pantSprite.enabled = false;
                    pantSkirtSprite.enabled = true;
                }
                else if (layerCategory == "stockings")
                {
                    yield return res.Loader(path);
                    pantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    pantSprite.sortingOrder = 1;
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        pantSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSprite);

                    }
                }
                else
                {
                    yield return res.Loader(path);
                    pantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        pantSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSprite);

                    }
                }
                res.ClearSprite();

                // Placement goes to both pant renderers for the same reason as the dress pair.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    pantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    pantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);


                    pantSkirtSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    pantSkirtSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                // inner_bottom is hidden when whichever pant renderer is enabled holds a sprite.
                if (pantSprite.sprite != null && pantSprite.enabled)
                {
                    inner_bottom.enabled = false;
                }
                if (pantSkirtSprite.sprite != null && pantSkirtSprite.enabled)
                {
                    inner_bottom.enabled = false;
                }
            }
        }

        // A "longshoes" item draws on longshoesSprite and anything else on shoesSprite; the other
        // renderer is disabled. Any chosen shoe hides default_shoe.
        path = myEvent.getPath(Category.Shoes);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                if (layerCategory == "longshoes")
                {
                    yield return res.Loader(path);
                    longshoesSprite.enabled = true;
                    shoesSprite.enabled = false;
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        longshoesSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        longshoesSprite.sprite = ResourceLoader.loadPersistantFile(path, longshoesSprite);

                    }
                }
                else
                {
                    yield return res.Loader(path);
                    longshoesSprite.enabled = false;
                    shoesSprite.enabled = true;
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        shoesSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        shoesSprite.sprite = ResourceLoader.loadPersistantFile(path, shoesSprite);

                    }
                }
                res.ClearSprite();
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    shoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    shoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    longshoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    longshoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                default_shoe.enabled = false;
            }
        }

        // Bags, hair, eyes and lips wait on the loader before the zero check, so even an empty
        // slot takes a load round-trip.
        path = myEvent.getPath(Category.Bag);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.bagCount)
                {
                    bagSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    bagSprite.sprite = ResourceLoader.loadPersistantFile(path, bagSprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    bagSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    bagSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
            }
            res.ClearSprite();
        }
        path = myEvent.getPath(Category.Hair);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.hairCount)
                {
                    hairSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    hairSprite.sprite = ResourceLoader.loadPersistantFile(path, hairSprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    hairSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    hairSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                // default_hair is hidden here, but the final hijab block can still turn hairSprite
                // off or default_hair back on.
                default_hair.enabled = false;
            }
            res.ClearSprite();
        }
        // Eyes and lips replace their default face layer once a non-zero item loads.
        path = myEvent.getPath(Category.Eyes);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.eyesCount)
                {
                    eyesSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    eyesSprite.sprite = ResourceLoader.loadPersistantFile(path, eyesSprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    eyesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    eyesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                default_eyes.enabled = false;
            }
            res.ClearSprite();
        }
        path = myEvent.getPath(Category.Lips);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.lipsCount)
                {
                    lipsSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    lipsSprite.sprite = ResourceLoader.loadPersistantFile(path, lipsSprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    lipsSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    lipsSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                default_lips.enabled = false;
            }
            res.ClearSprite();
        }
        // Accessories choose among four renderers by layer category: "headaccessory" uses
        // accessoryFaceSprite, "bodyaccessory" uses accessoryBodySprite, "hijab" uses
        // accessoryHijabSprite and sets IsHijabApplied, and anything else uses accessorySprite.
        // With a hijab dress on, head and body accessories are loaded into accessoryHijabSprite
        // with every accessory renderer disabled.
        path = myEvent.getPath(Category.Accessory);
        if (path != null)
        {
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            print(myArr[0] + "JDJJDJDJJDJD::::" + myArr[1]);
            layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
            if (!int.Parse(myArr[1]).Equals(0))
            {
                yield return res.Loader(path);
                if (layerCategory == "headaccessory")
                {
                    if (IsHijabDressApplied)
                    {
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                        }
                    }
                    else
                    {
                        IsHijabApplied = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = true;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryFaceSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryFaceSprite);
                        }
                    }
                }
                else if (layerCategory == "bodyaccessory")
                {
                    if (IsHijabDressApplied)
                    {
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);


                        }
                    }
                    else
                    {
                        IsHijabApplied = false;

                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryBodySprite.enabled = true;
                        if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryBodySprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryBodySprite);

                        }
                    }
                }
                else if (layerCategory == "hijab")
                {
                    IsHijabApplied = true;

                    accessoryHijabSprite.enabled = true;
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;
                    if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                    }
                }
                else
                {
                    // For a plain accessory worn with a hijab dress, the sprite goes to
                    // accessoryHijabSprite and that renderer is enabled.
                    if (IsHijabDressApplied)
                    {
                        IsHijabApplied = false;
                        accessoryHijabSprite.enabled = true;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);

                        }
                    }
                    else
                    {
                        IsHijabApplied = false;
                        accessoryFaceSprite.enabled = false;
                        accessoryHijabSprite.enabled = false;
                        accessorySprite.enabled = true;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessorySprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessorySprite.sprite = ResourceLoader.loadPersistantFile(path, accessorySprite);


                        }
                    }
                }


                print("fileName Dress:::::::::::::::" + fileName);

                // Placement goes to all four accessory renderers, so the position is right
                // whichever one ended up enabled.
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    accessoryHijabSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryHijabSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    accessoryFaceSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryFaceSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    accessorySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessorySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    accessoryBodySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryBodySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                }

                res.ClearSprite();
            }
        }

        // Beachwear covers both inner layers once its sprite is loaded.
        path = myEvent.getPath(Category.Beach);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            print(myArr[0] + "JDJJDJDJJDJD::::" + myArr[1]);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.beachCount)
                {
                    beachSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    beachSprite.sprite = ResourceLoader.loadPersistantFile(path, beachSprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                print("fileName Dress:::::::::::::::" + fileName);

                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    beachSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    beachSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                }
                if (beachSprite.sprite != null)
                {
                    inner_top.enabled = false;
                    inner_bottom.enabled = false;
                }
            }
            res.ClearSprite();
        }

        // Jewellery is loaded in every case but enabled only when neither hijab flag is set.
        path = myEvent.getPath(Category.Jewellery);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (IsHijabApplied || IsHijabDressApplied)
                {
                    jewellerySprite.enabled = false;
                }
                else
                {
                    jewellerySprite.enabled = true;
                }

                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.jewelleryCount)
                {
                    jewellerySprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    jewellerySprite.sprite = ResourceLoader.loadPersistantFile(path, jewellerySprite);

                }
                layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());

                print("fileName Dress:::::::::::::::" + fileName);
                if (GameDatas.instance.dressCords[fileName] != null)
                {

                    jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
            }
            res.ClearSprite();
        }
        // Props only load and place; Item() is not called, so layerCategory keeps the value from
        // the previous category.
        path = myEvent.getPath(Category.Prop);
        if (path != null)
        {
            yield return res.Loader(path);
            string fileName = path.Substring(path.LastIndexOf("/") + 1);

            string[] myArr = fileName.Split(new[] { "_" }, System.StringSplitOptions.None);
            if (!int.Parse(myArr[1]).Equals(0))
            {
                if (int.Parse(myArr[1]) <= RALVENIXGameConstants.propCount)
                {
                    propSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    propSprite.sprite = ResourceLoader.loadPersistantFile(path, propSprite);

                }
                if (GameDatas.instance.dressCords[fileName] != null)
                {
                    propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
            }
            res.ClearSprite();
        }
        // Hair visibility is settled last, because the dress and accessory steps above may have
        // changed either hijab flag. Any hijab hides both hair layers. Otherwise hairSprite shows,
        // and default_hair appears only when no hairstyle sprite is loaded.
        if (IsHijabApplied || IsHijabDressApplied)
        {
            default_hair.enabled = false;
            hairSprite.enabled = false;            
        }
        else
        {
            hairSprite.enabled = true;
            if (hairSprite.sprite != null)
            {
                default_hair.enabled = false;
            }
            else
            {
                default_hair.enabled = true;
            }
        }
        // A hijab dress blanks every accessory sprite after the accessory step, whatever that step
        // loaded.
        if (IsHijabDressApplied)
        {
            accessorySprite.sprite = null;
            accessoryBodySprite.sprite = null;
            accessoryFaceSprite.sprite = null;
            accessoryHijabSprite.sprite = null;
        }

    }

    /// <summary>
    /// Hides the other category panel.
    /// </summary>
    public void hideOtherCategoryPanel()
    {
        // The "yes" answer keeps the off-style item on the model and only logs the answer with the
        // level and the stored asset id.
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "action", "yes");
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "level", (GameDatas.instance.contestId + 1));
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "assest_id", GA_ITEMUSED);
        otherCategoryPanel.SetActive(false);
    }


    /// <summary>
    /// Called on clicking no.
    /// </summary>

    public void onClickOtherCategoryNO()
    {
        // The "no" answer logs, then removes the drawn item of myEvent's current category and
        // restores that category's base layers (inner layers, default shoe, default eyes or lips,
        // or hair).
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "action", "no");
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "level", (GameDatas.instance.contestId + 1));
        GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "assest_id", GA_ITEMUSED);
        otherCategoryPanel.SetActive(false);
        currentCategory = myEvent.currentCat;
        switch (currentCategory)
        {
            case Category.Accessory:
                {
                    accessorySprite.sprite = null;
                    accessoryBodySprite.sprite = null;
                    accessoryFaceSprite.sprite = null;
                    accessoryHijabSprite.sprite = null;
                    hairSprite.enabled = true;
                    if (hairSprite.sprite != null)
                    {
                        default_hair.enabled = false;
                    }
                    else
                    {
                        default_hair.enabled = true;
                    }
                    IsHijabApplied = false;

                }
                break;

            case Category.Bag:
                {
                    bagSprite.sprite = null;
                }
                break;

            case Category.Beach:
                {
                    beachSprite.sprite = null;
                    inner_top.enabled = true;
                    inner_bottom.enabled = true;
                }
                break;

            case Category.Dress:
                {

                    dressSprite.sprite = null;
                    inner_top.enabled = true;
                    inner_bottom.enabled = true;
                    dressHijabSprite.sprite = null;

                    hairSprite.enabled = true;
                    if (hairSprite.sprite != null)
                    {
                        default_hair.enabled = false;
                    }
                    else
                    {
                        default_hair.enabled = true;
                    }
                    IsHijabDressApplied = false;
                }
                break;

            case Category.Hair:
                {
                    // Rejecting a hairstyle loads "/Hair/Hair_1" and shows default_hair.
                    hairSprite.sprite = ResourceLoader.Load("/Hair/Hair_1"); ;
                    default_hair.enabled = true;
                }
                break;

            case Category.Jewellery:
                {
                    jewellerySprite.sprite = null;
                }
                break;

            case Category.Pant:
                {
                    pantSprite.sprite = null;
                    pantSkirtSprite.sprite = null;
                    inner_bottom.enabled = true;
                }
                break;

            case Category.Shoes:
                {
                    shoesSprite.sprite = null;
                    longshoesSprite.sprite = null;
                    default_shoe.enabled = true;
                }
                break;

            case Category.Top:
                {

                    topSprite.sprite = null;
                    inner_top.enabled = true;
                }
                break;
            case Category.Prop:
                {
                    propSprite.sprite = null;
                }
                break;
            case Category.Eyes:
                {
                    eyesSprite.sprite = null;

                    default_eyes.enabled = true;
                }
                break;
            case Category.Lips:
                {
                    lipsSprite.sprite = null;

                    default_lips.enabled = true;
                }
                break;

            default:
                break;

        }
    }
    /// <summary>
    /// Scans every XML event row and reads child nodes by position: 0 is the id, 2 the name, 3 the
    /// description, 4 the style tip and 7 the style category. Online play first copies contestId
    /// into SinglePlayerEventID so the same match works for contests.
    /// </summary>
    void setEventDetails()
    {
        XmlNodeList data = GameDatas.instance.xmls;
        for (int i = 0; i < data.Count; i++)
        {
            string eventID = data[i].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.onlineContest)
            {
                GameDatas.instance.SinglePlayerEventID = GameDatas.instance.contestId;
            }
            if (GameDatas.instance.SinglePlayerEventID == int.Parse(eventID))
            {
                EventName = data[i].ChildNodes.Item(2).InnerText.Trim();

                if (!GameDatas.instance.onlineContest)
                {
                    // Single-player localization keys use the row position, not the event id; the
                    // third row, for example, gives "eventname_2" and "eventdescription_2".
                    txtEventName.GetComponent<TextLocalize>().key = "eventname_" + i;
                    txtDetails.GetComponent<TextLocalize>().key = "eventdescription_" + i;
                    txtEventNameOnline.gameObject.SetActive(false);
                    txtDetailsOnline.gameObject.SetActive(false);
                }
                else
                {

                    // Online events show the raw XML text and hide the localized fields.
                    txtEventNameOnline.text = data[i].ChildNodes.Item(2).InnerText.Trim();
                    txtDetailsOnline.text = data[i].ChildNodes.Item(3).InnerText.Trim();
                    txtEventName.gameObject.SetActive(false);
                    txtDetails.gameObject.SetActive(false);
                }
                // The same style string feeds both fields. getMySubCategories later overwrites
                // `eventCategory` but not `EventType`.
                eventCategory = data[i].ChildNodes.Item(7).InnerText.Trim();
                EventType = eventCategory;
                styleTip = data[i].ChildNodes.Item(4).InnerText.Trim();
            }
        }
    }

    /// <summary>
    /// Online contests show the remaining time, or the full multiplayerTimer for a level not yet
    /// started, and show the start button only on a fresh level. Single-player hides both the
    /// button and the time text.
    /// </summary>
    public void showTipPanel()
    {
        if (GameDatas.instance.onlineContest)
        {
            if (UserPrefs.isLevelStarted(GameDatas.instance.contestId))
                tipPanelStartButton.SetActive(false);
            else
                tipPanelStartButton.SetActive(true);
            // Example: 125 seconds gives 125/60 = 2 under integer division, so mins is "02", and
            // 125 % 60 = 5, so secs is "05"; the text reads "02:05".
            int seconds = (UserPrefs.isLevelStarted(GameDatas.instance.contestId)) ? timeKeep.GetTimeRemaining() : RALVENIXGameConstants.multiplayerTimer;
            string mins = Mathf.Floor(seconds / 60).ToString("00");
            string secs = (seconds % 60).ToString("00");
            tipPanelTimeDetails.text = "You have " + string.Format("{0}:{1}", mins, secs) + " seconds to complete this challenge";
        }
        else
        {
            tipPanelStartButton.SetActive(false);
            tipPanelTimeDetails.gameObject.SetActive(false);
        }
        inGameTipPanel.SetActive(true);
    }

    /// <summary>
    /// Starts the timer if it is not already running, which covers the first-visit path in Start,
    /// then animates the panel closed.
    /// </summary>
    public void hideTipPanel()
    {
        if (!TimeKeeper.isTimerOn)
        {
            timeKeep.StartTimer();
        }
        StartCoroutine(HidingPanel());
    }

    IEnumerator HidingPanel()
    {
        panelAnim.Play("BriefPopCloseAnim");
        // The 0.3 s wait lets the close animation play before the panel is disabled.
        yield return new WaitForSeconds(0.3f);
        inGameTipPanel.SetActive(false);
    }

    /// <summary>
    /// Both modes use the shared background sprite from RALVENIXGameConstants. Devices that
    /// DeviceSize does not treat as phones get the background scaled by 1.1.
    /// </summary>
    void putbg()
    {
        if (!GameDatas.instance.onlineContest) //For single player Event
        {
            string fileName = "BGS/backgrounds_" + (GameDatas.instance.contestId + 1);
            inGameBG.sprite = RALVENIXGameConstants.bgSpt;
        }
        else //Online contest
        {
            inGameBG.sprite = RALVENIXGameConstants.bgSpt;
        }
        //Changing BG size for tabs
        if (!DeviceSize.isPhone ()) {
        inGameBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
    }

    /// <summary>
    /// Reads a PNG or JPG from disk into a centred sprite and returns null when the file is
    /// missing. The 2×2 texture is a placeholder that LoadImage resizes to the image's real size.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Creates one side button per event category and clicks the first, which builds its tabs and
    /// thumbnails.
    /// </summary>
    void getMyCategories()
    {
        ItemCategory = getCategoryFromXml();
        print("myCats.Count:::::::::::::::::::::" + ItemCategory.Count);
        for (int i = 0; i < ItemCategory.Count; i++)
        {
            CanvasOptions o = addSideButton(ItemCategory[i], i);
            if (i == 0)
            {
                o.clickedButton();
            }
        }
    }

    /// <summary>
    /// Logs the preview, then switches to the full-body camera and swaps the editing UI for the
    /// preview panel. Single-player levels may show an interstitial when IngameInterstitial is 1.
    /// </summary>
    public void onClickPreviewButton()
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogEvent("SE - Preview Event - " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");

            GAHelper.LogFireBaseEvent("preview", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("preview", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));
            GAHelper.LogFireBaseEvent("preview", "event_name", EventName);
        }
        else
        {
            GAHelper.LogEvent("SD - Preview Level - " + (GameDatas.instance.contestId + 1), "Tap");

            GAHelper.LogFireBaseEvent("preview", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("preview", "Level", (GameDatas.instance.contestId + 1));
            GAHelper.LogFireBaseEvent("preview", "event_name", EventName);
        }

        perfectSnapPanel.SetActive(false);
        mainCamera.gameObject.SetActive(true);
        zoomedCamera.gameObject.SetActive(false);
        uiPanel.SetActive(false);
        previewPanel.SetActive(true);
        if (RALVENIXGameConstants.IngameInterstitial == 1 && !GameDatas.instance.onlineContest)
        {
            RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
        }

    }

    /// <summary>
    /// Perfect Snap goes through the same completeness check as submitting but never uploads;
    /// waitAndNext clears both submit flags for it.
    /// </summary>
    public void onClickPerfectSnapBtn()
    {
        perfectSnapPanel.SetActive(false);
        sharekeytext = "completelook";
        StartCoroutine(waitAndNext("PerfectSnap"));
    }
    /// <summary>
    /// Logs the tap; SaveImage then either captures or asks for storage permission.
    /// </summary>
    public void onclickCameraBtn()
    {
        GAHelper.LogEvent("Camera", "Tap");
        SaveImage();

    }

    public void onClickNext()
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogEvent("SE Next - Event - " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
        }
        else
        {
            GAHelper.LogEvent("SD Next - Level - " + (GameDatas.instance.contestId + 1), "Tap");

        }
    }

    /// <summary>
    /// Online contests need a network connection and either a signed-in player or an earlier
    /// sign-in prompt. The first time a player who is not signed in submits, the sign-in popup
    /// opens and `isSignInPopupAppeared` is set. The next attempt then uploads without signing in.
    /// Single-player always runs the offline upload coroutine.
    /// </summary>
    public void onClickSendToClient()
    {
        timeRestylePanel.SetActive(false);
        if (GameDatas.instance.onlineContest)
        {
            IsSubmitting = true;
            if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
            {
                bool myflag = false;
                myflag = Prime31.PlayGameServices.isSignedIn();
                // When the time-out popup is open, a timePurchaseCount of 2 is logged as a time-up
                // submit and any other count as a submit after buying time.
                if (timeKeep.timeOutPopup.activeSelf)
                {
                    if (timeKeep.timePurchaseCount == 2)
                    {
                        GAHelper.LogFireBaseEvent("time_up_submit", "event_name", instance.EventName);
                        GAHelper.LogFireBaseEvent("time_up_submit", "position_no", int.Parse(GameDatas.instance.EventCount) + 1);

                    }
                    else
                    {
                        GAHelper.LogFireBaseEvent("buy_time_submit", "event_name", instance.EventName);
                        GAHelper.LogFireBaseEvent("buy_time_submit", "position_no", int.Parse(GameDatas.instance.EventCount) + 1);
                    }
                }
                if (RALVENIXGameConstants.isSignInPopupAppeared)
                {
                    myflag = true;
                }
                if (myflag)
                {
                    StartCoroutine(uploadPicOnServer());
                }
                else
                {
                    IsSubmitting = false;
                    GameMethods.loadAdditive("PopUp", "SignInPanel");
                    RALVENIXGameConstants.isSignInPopupAppeared = true;
                    GAHelper.LogEvent("SE - Submit Entry", "Property", "Sign in to submit", 1);

                }
            }
            else
            {
                // Without a network connection the submit flags are dropped and the network dialog
                // is shown again, this time visibly.
                submitCreation = false;
                IsSubmitting = false;
                GAHelper.LogEvent("SE - Submit Entry", "Property", "No Internet Connection", 1);
                EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
            }
        }
        else
        {
            StartCoroutine(uploadPicOnOfflineServer());
        }
    }

    /// <summary>
    /// Passing -1 makes waitAndNext skip its delay.
    /// </summary>
    public void SendToClient()
    {
        sharekeytext = "completelook";
        StartCoroutine(waitAndNext("SendToClient", -1f));

    }
    /// <summary>
    /// Switches the finish-styling text to the share variant before the checks.
    /// </summary>
    public void Share()
    {
        sharekeytext = "sharelook";
        StartCoroutine(waitAndNext("Share"));

    }
    /// <summary>
    /// Single-player submission: shows a progress dialog, scores the look and builds its
    /// composition string. It then updates level progress, captures and saves the image, and posts
    /// it with the coins earned, moving to ScoreScene whatever the server answers.
    /// </summary>
    IEnumerator uploadPicOnOfflineServer()
    {
        string loadingTextHeader = "Please Wait...";
        string loadingTextDescription = "Submitting your creation!";
        // Loading texts are chosen by currentLanguage, with English for codes not listed.
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            loadingTextHeader = "S'il vous plaît, attendez...";
            loadingTextDescription = "Soumettre votre création!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            loadingTextHeader = "Please Wait...";
            loadingTextDescription = "Submitting your creation!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            loadingTextHeader = "Bitte warte...";
            loadingTextDescription = "Deine Kreationen wird eingereicht!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            loadingTextHeader = "Attendi prego...";
            loadingTextDescription = "Stiamo inviando la tua creazione!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            loadingTextHeader = "Por favor, espera...";
            loadingTextDescription = "¡Enviar tu creación!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            loadingTextHeader = "Por favor, espere...";
            loadingTextDescription = "Enviando sua criação!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            loadingTextHeader = "Mohon tunggu...";
            loadingTextDescription = "Kirim kreasi-mu!";
        }
        else
        {
            loadingTextHeader = "Please Wait...";
            loadingTextDescription = "Submitting your creation!";
        }

        // Any earlier dialog is hidden so only one progress dialog is shown.
        Prime31.EtceteraAndroid.hideProgressDialog();
        Prime31.EtceteraAndroid.showProgressDialog(loadingTextHeader, loadingTextDescription);

        GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateofflineScore();
        // Composition string: each chosen category adds a three-digit code. For example, top 5,
        // pant 12 and hair 3 give "TOPS_005,PANT_012,HAIR_003". Slots left at -1 are omitted.
        string outfitID = string.Empty;
        if (myEvent.getDressIndex(Category.Top) != -1)
        {
            outfitID += "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");

        }

        if (myEvent.getDressIndex(Category.Pant) != -1)
        {
            outfitID += ",PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");

        }

        if (myEvent.getDressIndex(Category.Dress) != -1)
        {
            outfitID += "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Beach) != -1)
        {
            outfitID += "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Hair) != -1)
        {
            outfitID += ",HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Shoes) != -1)
        {
            outfitID += ",SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Bag) != -1)
        {
            outfitID += ",BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Jewellery) != -1)
        {
            outfitID += ",JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Accessory) != -1)
        {
            outfitID += ",ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Prop) != -1)
        {
            outfitID += ",PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Eyes) != -1)
        {
            outfitID += ",EYES_" + myEvent.getDressIndex(Category.Eyes).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Lips) != -1)
        {
            outfitID += ",LIPS_" + myEvent.getDressIndex(Category.Lips).ToString("000");
        }
        GAHelper.LogEvent("SD Submit - Level " + (GameDatas.instance.contestId + 1), "Tap");

        GAHelper.LogFireBaseEvent("submit_level", "chapter_name", "style_diary");
        GAHelper.LogFireBaseEvent("submit_level", "Level", (GameDatas.instance.contestId + 1));
        GAHelper.LogFireBaseEvent("submit_level", "assest_id", outfitID);

        myEvent.setBackToDefault();

        // A fresh EventInfo for the same level gives its saved state. A first clear raises
        // LevelsPlayed and recomputes the page: with LevelsPlayed 7 and a pool of 6, ceil(8/6)
        // gives page 2. The page is only recomputed while levels remain in the XML.
        EventInfo LEVELNO = new EventInfo(EventCategory.StyleDiary, GameDatas.instance.SinglePlayerEventID);
        if (!LEVELNO.isCracked)
        {
            RALVENIXGameConstants.LevelsPlayed++;
            if (RALVENIXGameConstants.LevelsPlayed < GameDatas.instance.xmls.Count)
            {
                double tillLvl = System.Math.Ceiling((RALVENIXGameConstants.LevelsPlayed + 1) / (double)RALVENIXGameConstants.SinglePlayerLevelPool);
                RALVENIXGameConstants.currentPageNum = Mathf.CeilToInt((float)tillLvl);
            }

        }
        // A score of 0 in the saved state counts this as a first completion for
        // defaultUnlockledLevelsPlayed.
        if (LEVELNO.score == 0f)
        {
            RALVENIXGameConstants.defaultUnlockledLevelsPlayed++;
        }
        // The stored result is the score divided by 10 and rounded up, so 87 becomes 9.
        LEVELNO.levelComplete(Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10f));
        string playerId = RALVENIXGameConstants.googlePlayerId;
        string contestId = "" + (GameDatas.instance.contestId + 1);
        string imageName = (RALVENIXGameConstants.googlePlayerId + "_" + contestId);
        string _versionLabel = Application.version;

        string gameId = RALVENIXGameConstants._gameId;

        // The screenshot also writes a copy into the profile folder, because this is not an online
        // contest.
        byte[] picData = getScreenShotBytes();


        LEVELNO.setBackToDefault();

        //Storing coinsRewarded
        int coinMultiplier = GameDatas.instance.coinMultiplier[(GameDatas.instance.contestId + 1).ToString()]["coin_multiplier_per_level"].AsInt;
        int coinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10f) * coinMultiplier;
        // The single-player endpoint uses the 1-based level number as contest_id and sends
        // coins_spent as 0 in every case.
        string url = RALVENIXGameConstants.BASE_URL + "/offline_uploads/add?image_name=" + imageName + "&destination=upload&game_id=" + gameId + "&contest_id=" + contestId + "&user_id=" + playerId + "&v=" + _versionLabel + "&osv=" + RALVENIXGameConstants.gamePlatform + "&coins_spent=0" +
        "&composition=" + outfitID + "&score_earned=" + Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10f).ToString() + "&coins_earned=" + coinsRewarded.ToString();
        sharePanel.SetActive(false);

        WWW confirmDataSent;
        // With a network connection, the PNG bytes are posted as the request body; otherwise a
        // request with no body is made.
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            confirmDataSent = new WWW(url, picData);
        }
        else
        {
            confirmDataSent = new WWW(url);
        }

        myEvent.setBackToDefault();

        yield return confirmDataSent;

        // Success requires no error and a body of "ok", compared case-insensitively. Either
        // outcome only logs, and the scene change below runs in both cases.
        if (confirmDataSent.error == null)
        {
            if (confirmDataSent.text.ToLower().Equals("ok"))
            {
                Debug.Log("Successful Upload");

            }
            else
            {
                Debug.LogError("Error Uploading : " + confirmDataSent.text);
            }
            myEvent.setBackToDefault();
        }
        else
        {
            myEvent.setBackToDefault();
        }

        GameMethods.changeScene("ScoreScene", "MaineMenu", "Async");

        // While ScoreScene loads, the progress dialog is hidden every frame until the load reports
        // done.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("ScoreScene");
        while (!asyncLoad.isDone)
        {
            Prime31.EtceteraAndroid.hideProgressDialog();
            yield return null;
        }
        yield return null;
    }
    /// <summary>
    /// Online submission. It locks the four result buttons, scores both the player and the bot, and
    /// decides the winner. It then builds the composition string, uploads the screenshot and
    /// unlocks achievements, before moving to CompareScreen. Events whose isSpecialEvent is
    /// anything but "no" use the special scoring.
    /// </summary>
    public IEnumerator uploadPicOnServer()
    {
        btnSendToClient.interactable = false;
        btnRestyle.interactable = false;
        btnShare.interactable = false;
        btnScreenshot.interactable = false;
        string loadingTextHeader = "Please Wait...";
        string loadingTextDescription = "Submitting your creation!";
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            loadingTextHeader = "S'il vous plaît, attendez...";
            loadingTextDescription = "Soumettre votre création!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            loadingTextHeader = "Please Wait...";
            loadingTextDescription = "Submitting your creation!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            loadingTextHeader = "Bitte warte...";
            loadingTextDescription = "Deine Kreationen wird eingereicht!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            loadingTextHeader = "Attendi prego...";
            loadingTextDescription = "Stiamo inviando la tua creazione!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            loadingTextHeader = "Por favor, espera...";
            loadingTextDescription = "¡Enviar tu creación!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            loadingTextHeader = "Por favor, espere...";
            loadingTextDescription = "Enviando sua criação!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            loadingTextHeader = "Mohon tunggu...";
            loadingTextDescription = "Kirim kreasi-mu!";
        }
        else
        {
            loadingTextHeader = "Please Wait...";
            loadingTextDescription = "Submitting your creation!";
        }
        if (GameDatas.instance.isSpecialEvent == "no")
        {
            GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateOnlineScore(false);
        }
        else
        {
            GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateSpecialScore(false);
        }

        if (GameDatas.instance.isSpecialEvent == "no")
        {

            GameDatas.instance.botScore = ScoreCalculator.instance.calculateOnlineScore(true);
        }
        else
        {
            GameDatas.instance.botScore = ScoreCalculator.instance.calculateSpecialScore(true);
        }

        // The result is sent as the string "true" or "false" in the is_winner parameter.
        string result = "false";
        if (GameDatas.instance.myCurrentScore > GameDatas.instance.botScore)
        {
            result = "true";
        }
        else if (GameDatas.instance.myCurrentScore == GameDatas.instance.botScore)
        {
            int rand = new System.Random().Next(1, 2);

            switch (rand)
            {
                case 1:
                    {

                        GameDatas.instance.myCurrentScore += 10;
                        result = "true";
                    }
                    break;

                case 2:
                    {

                        GameDatas.instance.botScore += 10;
                        result = "false";
                    }
                    break;
                default:
                    break;
            }
        }

        // A bot score of 110 or more is brought down to 100.
        if (GameDatas.instance.botScore >= 110)
        {
            GameDatas.instance.botScore = 100;
        }
        // A player score of 100 or more always wins and is reported as 100 against a bot score of
        // 90; for example, 104 against 98 becomes 100 against 90.
        if (GameDatas.instance.myCurrentScore >= 100f)
        {
            result = "true";
            GameDatas.instance.botScore = 90.0f;
            GameDatas.instance.myCurrentScore = 100.0f;
        }

        string playerId = RALVENIXGameConstants.googlePlayerId;
        // The online path sends contestId unchanged, while the single-player path adds 1.
        string contestId = "" + GameDatas.instance.contestId;
        string imageName = (RALVENIXGameConstants.googlePlayerId + "_" + contestId);
        string outfitID = string.Empty;
        string _versionLabel = Application.version;

        string url = RALVENIXGameConstants.BASE_URL;


        string gameId = RALVENIXGameConstants._gameId;


        // Same composition codes as the offline path, but separated by '|'. The result is also
        // stored in RALVENIXGameConstants.outfitID.
        if (myEvent.getDressIndex(Category.Top) != -1)
        {
            outfitID += "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");

        }

        if (myEvent.getDressIndex(Category.Pant) != -1)
        {
            outfitID += "|PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");

        }

        if (myEvent.getDressIndex(Category.Dress) != -1)
        {
            outfitID += "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Beach) != -1)
        {
            outfitID += "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Hair) != -1)
        {
            outfitID += "|HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Shoes) != -1)
        {
            outfitID += "|SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Bag) != -1)
        {
            outfitID += "|BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Jewellery) != -1)
        {
            outfitID += "|JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");

        }
        if (myEvent.getDressIndex(Category.Accessory) != -1)
        {
            outfitID += "|ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Prop) != -1)
        {
            outfitID += "|PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Eyes) != -1)
        {
            outfitID += "|EYES_" + myEvent.getDressIndex(Category.Eyes).ToString("000");
        }
        if (myEvent.getDressIndex(Category.Lips) != -1)
        {
            outfitID += "|LIPS_" + myEvent.getDressIndex(Category.Lips).ToString("000");
        }
        RALVENIXGameConstants.outfitID = outfitID;

        GAHelper.LogEvent("SE Submit - Event " + ((int.Parse(GameDatas.instance.EventCount) + 1)), "Tap");

        string urlPOST = url + "/uploads/add?image_name=" + imageName + "&destination=upload&game_id=" + gameId + "&contest_id=" + contestId + "&user_id=" + playerId +
            "&v=" + _versionLabel + "&osv=" + RALVENIXGameConstants.gamePlatform + "&coins_spent=0" + "&composition=" + outfitID + "&score_earned=" + Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10f).ToString() + "&is_winner=" + result;
        sharePanel.SetActive(false);
        // The image is sent only while IsSubmitting is still set. Achievements are checked at 10
        // and 100 submitted images and on the first submission; each has its own flag, so it is
        // granted once.
        if (IsSubmitting)
        {
            WebRequestHandler.instance.PutRawData(urlPOST, getScreenShotBytes());
            RALVENIXGameConstants.submitImageCounter++;
            if (!RALVENIXGameConstants.submitHundredDesign && RALVENIXGameConstants.submitImageCounter >= 100)
            {
                GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_100_DESIGNS);
                RALVENIXGameConstants.submitHundredDesign = true;
            }
            if (!RALVENIXGameConstants.submitTenDesign && RALVENIXGameConstants.submitImageCounter >= 10)
            {
                GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_10_DESIGNS);
                RALVENIXGameConstants.submitTenDesign = true;
            }
            if (!RALVENIXGameConstants.submitEntryFirstTime)
            {
                GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_ENTRY);
                RALVENIXGameConstants.submitEntryFirstTime = true;
            }
        }

        // The buttons are enabled again before the scene change.
        Prime31.EtceteraAndroid.hideProgressDialog();
        btnSendToClient.interactable = true;
        btnRestyle.interactable = true;
        btnShare.interactable = true;
        btnScreenshot.interactable = true;
        GameMethods.changeScene("CompareScreen", "Ingame", "Scene");
        yield break;
    }

    /// <summary>
    /// Renders Camera.main into a 500×800 render texture. ReadPixels copies from the active render
    /// texture, so RenderTexture.active must be set first. The camera's target is cleared
    /// afterwards so it draws to the screen again. The PNG goes into FD_Gallery and is shared when
    /// GetSDKLevel returns 7 or more; other devices get an alert.
    /// </summary>
    public void onClickShareBtn()
    {
        GAHelper.LogEvent("Share", "Tap");
        GAHelper.LogFireBaseEvent("share_click", "share", 1);
        sharePanel.SetActive(false);
        int resWidth = 500;
        int resHeight = 800;

        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        Camera.main.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        Camera.main.Render();
        RenderTexture.active = rt;

        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        Camera.main.targetTexture = null;
        RenderTexture.active = null;

        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        string filename = ScreenShotName(resWidth, resHeight);
        System.IO.File.WriteAllBytes(filename, bytes);
        previewPanel.SetActive(true);
        string text = "It's time to leave your mark in the elite fashion world! Download International Fashion Stylist @RalnoVan from Google Play Store and style gorgeous looks now!-http://short.example/app";

        int step = GameDatas.instance.GetSDKLevel();
        if (step >= 7)
        {
            Prime31.EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
        }
        else
        {
            Prime31.EtceteraAndroid.showAlert("Sorry!", "This feature is currently not available for your device.", "OK");
        }
    }
    /// <summary>
    /// Swaps the preview panel for the share panel.
    /// </summary>
    void gotoNextSharePanel()
    {
        sharePanel.SetActive(true);
        previewPanel.SetActive(false);
    }
    /// <summary>
    /// Runs after the camera flash. After 0.5 s it shows the Perfect Snap panel over the preview,
    /// hides the flash object, enables the screenshot button again and restarts the looping music
    /// that takeScreenShot interrupted.
    /// </summary>
    IEnumerator waitAndPerfectSnap()
    {
        yield return new WaitForSeconds(0.5f);
        previewPanel.SetActive(true);
        perfectSnapPanel.SetActive(true);
        cameraEffect.SetActive(false);
        btnScreenshot.interactable = true;
        if (myEvent.isCracked)
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame1);
        }
        else
        {
            SoundManager.Instance.GetComponent<AudioSource>().loop = true;
            SoundManager.PlaySound(GameSounds.ingame2);
        }

    }
    /// <summary>
    /// Applies `sharekeytext` to the popup text, so the same popup reads as either "complete your
    /// look" or "share" depending on the caller.
    /// </summary>
    public void showFinishStyleAlert()
    {
        shareText.GetComponent<TextLocalize>().key = sharekeytext;
        finishStylingPopUp.SetActive(true);
    }

    /// <summary>
    /// Required garments follow a fixed priority. If the event lists Dress, only a dress is
    /// checked; otherwise, if it lists Top, both a top and a pant are needed; otherwise, if it
    /// lists Beach, a beach item is needed. Only online contests block submission here. Categories
    /// [Top, Pant, Dress], for example, check just the dress.
    /// </summary>
    public void checkForMissingOutfit()
    {
        submitCreation = true;

        if (ItemCategory.Contains(Category.Dress))
        {
            if (myEvent.getDressIndex(Category.Dress) == -1 && GameDatas.instance.onlineContest)
            {
                submitCreation = false;
            }
        }
        else if (ItemCategory.Contains(Category.Top))
        {
            if (myEvent.getDressIndex(Category.Top) == -1 || myEvent.getDressIndex(Category.Pant) == -1)
            {
                if (GameDatas.instance.onlineContest)
                {
                    submitCreation = false;
                }
            }
        }
        else if (ItemCategory.Contains(Category.Beach))
        {

            if (myEvent.getDressIndex(Category.Beach) == -1 && GameDatas.instance.onlineContest)
            {
                submitCreation = false;
            }
        }
    }
    /// <summary>
    /// Shared step after Perfect Snap, Send To Client and Share. After the delay it raises both
    /// submit flags and applies the same garment priority as checkForMissingOutfit. A missing
    /// garment always shows the finish-styling popup and stops. Online play also drops both flags,
    /// and single-player logs which part is missing.
    /// </summary>
    IEnumerator waitAndNext(string buttonClicked, float seconds = 0.5f)
    {
        // A seconds value of 0 or less skips the wait.
        if (seconds > 0f) { yield return new WaitForSeconds(seconds); }
        submitCreation = true;
        IsSubmitting = true;

        if (ItemCategory.Contains(Category.Dress))
        {
            if (myEvent.getDressIndex(Category.Dress) == -1)
            {
                if (GameDatas.instance.onlineContest)
                {
                    submitCreation = false;
                    IsSubmitting = false;
                }
                else
                {
                    GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1), "Category", "Dress", 1);
                }
                showFinishStyleAlert();
                yield break;
            }
        }
        else if (ItemCategory.Contains(Category.Top))
        {
            if (myEvent.getDressIndex(Category.Top) == -1 || myEvent.getDressIndex(Category.Pant) == -1)
            {
                if (GameDatas.instance.onlineContest)
                {
                    submitCreation = false;
                    IsSubmitting = false;
                }
                else
                {
                    if (myEvent.getDressIndex(Category.Top) == -1)
                    {
                        GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1), "Category", "Top", 1);
                    }
                    if (myEvent.getDressIndex(Category.Pant) == -1)
                    {
                        GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1), "Category", "Bottom", 1);
                    }

                }
                showFinishStyleAlert();
                yield break;
            }
        }
        else if (ItemCategory.Contains(Category.Beach))
        {
            if (myEvent.getDressIndex(Category.Beach) == -1)
            {
                if (GameDatas.instance.onlineContest)
                {
                    submitCreation = false;
                    IsSubmitting = false;
                }
                showFinishStyleAlert();
                yield break;
            }
        }

        if (buttonClicked == "PerfectSnap")
        {
            submitCreation = false;
            IsSubmitting = false;
            GAHelper.LogFireBaseEvent("share_click", "click", 1);

        }
        else if (buttonClicked == "SendToClient")
        {
            // With more than 20 seconds left, the player is offered a restyle panel instead of
            // submitting; with 20 or fewer, the look is sent at once.
            if (timeKeep.GetTimeRemaining() > 20)
            {
                submitCreation = false;
                IsSubmitting = false;
                timeRestylePanel.SetActive(true);
            }
            else
            {
                onClickSendToClient();
            }
        }
        else if (buttonClicked == "Share")
        {
            submitCreation = false;
            IsSubmitting = false;
            onClickShareBtn();
        }

    }

    /// <summary>
    /// Reads child node 8 of the matching event row, a '|'-separated list of lower-case category
    /// names. "dress|hair|shoes", for example, becomes [Dress, Hair, Shoes]. Unknown names become
    /// Dress through stringToCat, and duplicates are kept.
    /// </summary>
    List<Category> getCategoryFromXml()
    {
        //MyGame.Category{Accessory,Bag,Beach,Dress,Hair,Jewellery,Pant,Shoes,Top,Prop,Eyes,Lips}
        List<Category> ret = new List<Category>();
        XmlNodeList data = GameDatas.instance.xmls;
        for (int i = 0; i < data.Count; i++)
        {
            string eventID = data[i].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.SinglePlayerEventID == int.Parse(eventID))
            {
                string idsString = data[i].ChildNodes.Item(8).InnerText.Trim();
                string[] ids = idsString.Split('|');
                for (int j = 0; j < ids.Length; j++)
                {
                    ret.Add(stringToCat(ids[j]));
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Leaves preview for editing. The camera that loadMyThumbNails last chose is restored: zoomed
    /// for Eyes and Lips, full body otherwise.
    /// </summary>
    public void hidePreviewPanel()
    {
        previewPanel.SetActive(false);
        finishStylingPopUp.SetActive(false);
        uiPanel.SetActive(true);
        if (InGameScript.instance != null)
        {
            if (InGameScript.instance.getIsZoomed())
            {
                InGameScript.instance.mainCamera.gameObject.SetActive(false);
                InGameScript.instance.zoomedCamera.gameObject.SetActive(true);
            }
            else
            {
                InGameScript.instance.mainCamera.gameObject.SetActive(true);
                InGameScript.instance.zoomedCamera.gameObject.SetActive(false);
            }
        }

    }
    public void hideSharePanel()
    {
        sharePanel.SetActive(false);
        previewPanel.SetActive(true);
    }

    /// <summary>
    /// Closing the lock popup without buying logs the coin shortfall and context. It greys the
    /// Preview button and sets `lockedItemApplied`, so the next addLowerButton call strips the
    /// locked item from the model.
    /// </summary>
    public void hideLockScreen()
    {
        GAHelper.LogFireBaseEvent("assets", "coin_difference", (RALVENIXGameConstants.coinBalance - unlockCoin));

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));

        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);


        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        GAHelper.LogFireBaseEvent("assets", "close", 1);
        lockedPopUpPanel.SetActive(false);
        GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        lockedPopUpShoePanel.SetActive(false);

        PreviewButton.gameObject.SetActive(false);
        PreviewButtonGrey.gameObject.SetActive(true);
        lockedItemApplied = true;
        lowerTabPanel.SetActive(true);
        PreviewButtonGrey.gameObject.SetActive(true);
        currentCategory = myEvent.currentCat;
    }
    public void hideFinishStylingPopUp()
    {
        finishStylingPopUp.SetActive(false);
    }

    public void hideMultiColorPanel()
    {
        multiColorPanel.SetActive(false);
    }

    /// <summary>
    /// Reads child node 9 of the event row whose id equals contestId, as '|'-separated integers. An
    /// entry that does not parse is printed and skipped, so "10|x|30" gives [10, 30].
    /// </summary>
    List<int> getScoreFromXml()
    {
        List<int> ret = new List<int>();
        XmlNodeList data = GameDatas.instance.xmls;
        for (int i = 0; i < data.Count; i++)
        {
            string eventID = data[i].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.contestId == int.Parse(eventID))
            {
                string scoreString = data[i].ChildNodes.Item(9).InnerText.Trim();
                string[] scores = scoreString.Split('|');
                for (int j = 0; j < scores.Length; j++)
                {
                    try
                    {
                        ret.Add(int.Parse(scores[j]));
                    }
                    catch (Exception e)
                    {
                        print(e.Message + " : " + scores[j]);
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Maps XML category names to Category with exact, case-sensitive matches. Any unknown or
    /// differently cased name returns Dress.
    /// </summary>
    Category stringToCat(string s)
    {
        //MyGame.Category{Accessory,Bag,Beach,Dress,Hair,Jewellery,Pant,Shoes,Top,Prop,Eyes,Lips}
        if (s.Equals("accessory"))
        {
            return Category.Accessory;
        }
        else if (s.Equals("bag"))
        {
            return Category.Bag;
        }
        else if (s.Equals("beach"))
        {
            return Category.Beach;
        }
        else if (s.Equals("dress"))
        {
            return Category.Dress;
        }
        else if (s.Equals("hair"))
        {
            return Category.Hair;
        }
        else if (s.Equals("jewellery"))
        {
            return Category.Jewellery;
        }
        else if (s.Equals("pant"))
        {
            return Category.Pant;
        }
        else if (s.Equals("shoes"))
        {
            return Category.Shoes;
        }
        else if (s.Equals("top"))
        {
            return Category.Top;
        }
        else if (s.Equals("prop"))
        {
            return Category.Prop;
        }
        else if (s.Equals("eyes"))
        {
            return Category.Eyes;
        }
        else if (s.Equals("lips"))
        {
            return Category.Lips;
        }
        else
        {
            return Category.Dress;
        }
    }
    /// <summary>
    /// Destroy only takes effect at the end of the frame, so the old tabs still exist while the new
    /// ones are added. Hair passes normal = false and gets a single Casual tab. Every other
    /// category gets a Shop tab plus one tab for the event's style. An unrecognised style leaves
    /// only Shop. The first tab is clicked, which loads its thumbnails.
    /// </summary>
    void getMySubCategories(bool normal)
    {
        foreach (Transform g in lowerTabPanel.transform)
        {
            Destroy(g.gameObject);
        }
        mySubcat = new List<SubCategory>();
        if (!normal)
        {
            mySubcat.Add(SubCategory.Casual);
        }
        else
        {
            // Props always use the Casual style. Every other category restores `eventCategory`
            // from `EventType`, undoing the Prop override.
            if (CANVASOPTION == "Prop")
                eventCategory = "Casual";
            else
                eventCategory = EventType;

            mySubcat.Add(SubCategory.Shop);
            switch (eventCategory)
            {
                case "Formal":
                    {
                        mySubcat.Add(SubCategory.Formal);
                    }
                    break;
                case "Casual":
                    {
                        mySubcat.Add(SubCategory.Casual);
                    }
                    break;
                case "Events":
                    {
                        mySubcat.Add(SubCategory.Events);
                    }
                    break;
                case "Sporty":
                    {
                        mySubcat.Add(SubCategory.Sporty);
                    }
                    break;
                case "Beach":
                    {
                        mySubcat.Add(SubCategory.Beach);
                    }
                    break;
                case "Party":
                    {
                        mySubcat.Add(SubCategory.Party);
                    }
                    break;
                default:
                    break;
            }
        }
        Debug.Log("All My Lower Button ------>" + mySubcat.Count);
        for (int i = 0; i < mySubcat.Count; i++)
        {
            CanvasCategory o = addLowerButton(mySubcat[i]);
            if (i == 0)
            {
                o.clickedButton();
            }
        }
        lowerTabPanel.SetActive(true);
    }

    /// <summary>
    /// In-place Fisher-Yates shuffle that returns the same list it was given. NextDouble is below
    /// 1, so r stays within i to n−1. For example, with n = 4, i = 1 and a draw of 0.6, r = 1 +
    /// (int)1.8 = 2. Empty and one-item lists come back unchanged.
    /// </summary>
    public static List<Table> shuffleList(List<Table> aList)
    {
        System.Random RNG = new System.Random();
        int n = aList.Count;
        for (int i = 0; i < n; i++)
        {
            int r = i + (int)(RNG.NextDouble() * (n - i));
            Table t = aList[r];
            aList[r] = aList[i];
            aList[i] = t;
        }
        return aList;
    }

    /// <summary>
    /// Builds the thumbnail strip for the selected side category and lower tab. It relies on
    /// performLowerCanvasClick having set `tempCnt` to 1 and `panelCounter` to 0. The Shop tab maps
    /// to the event's style with isShopButton set, so TableUtilities returns that style's items for
    /// the shop.
    /// </summary>
    void loadMyThumbNails()
    {
        isZoomedCamera = false;
        Debug.Log("Loading Thumbnails............");

        SubCategory haveCat = GameDatas.instance.lowerCanvasSelected.getMe();
        Category sCat = GameDatas.instance.sideCanvasSelected.getMe();
        SubCategory actualSubCat = SubCategory.Casual;
        bool isShopButton = false;
        if (haveCat.ToString() == "Shop")
        {
            isShopButton = true; switch (eventCategory)
            {
                case "Formal":
                    {
                        haveCat = SubCategory.Formal;
                    }
                    break;
                case "Casual":
                    {
                        haveCat = SubCategory.Casual;
                    }
                    break;
                case "Events":
                    {
                        haveCat = SubCategory.Events;
                    }
                    break;
                case "Sporty":
                    {
                        haveCat = SubCategory.Sporty;
                    }
                    break;
                case "Beach":
                    {
                        haveCat = SubCategory.Beach;
                    }
                    break;
                case "Party":
                    {
                        haveCat = SubCategory.Party;
                    }
                    break;
                default:
                    break;
            }
        }


        List<Table> allMyTables = new List<Table>();
        // The category is stored in myEvent so later clears and popups know which slot is active.
        myEvent.currentCat = sCat;

        Debug.Log("sCat.ToString () ::::::" + sCat);
        switch (sCat)
        {//                MyGame.Category{Accessory,Bag,Beach,Dress,Hair,Jewellery,Pant,Shoes,Top, Prop, Eyes, Lips}
            // Each category uses its cached list when the shuffle flag for that tab is set.
            // Otherwise the table is fetched, shuffled and cached. Hair, Eyes and Lips are fetched
            // fresh and unshuffled every time.
            case Category.Accessory:
                {
                    availableItem = RALVENIXGameConstants.accessoryCount;
                    if (!isShopButton)
                    {
                        if (!accessoryShuffledCloset)
                        {
                            accessoryClosetTab = shuffleList(TableUtilities.getTable<AccTable>(GameDatas.instance.accessories, haveCat, isShopButton));
                            allMyTables = accessoryClosetTab;
                            accessoryShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = accessoryClosetTab;
                        }
                    }
                    else
                    {
                        if (!accessoryShuffledShop)
                        {
                            accessoryShopTab = shuffleList(TableUtilities.getTable<AccTable>(GameDatas.instance.accessories, haveCat, isShopButton));
                            allMyTables = accessoryShopTab;
                            accessoryShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = accessoryShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }

            case Category.Bag:
                {
                    availableItem = RALVENIXGameConstants.bagCount;
                    if (!isShopButton)
                    {
                        if (!bagShuffledCloset)
                        {
                            bagClosetTab = shuffleList(TableUtilities.getTable<BagTable>(GameDatas.instance.bags, haveCat, isShopButton));
                            allMyTables = bagClosetTab;
                            bagShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = bagClosetTab;
                        }
                    }
                    else
                    {
                        if (!bagShuffledShop)
                        {
                            bagShopTab = shuffleList(TableUtilities.getTable<BagTable>(GameDatas.instance.bags, haveCat, isShopButton));
                            allMyTables = bagShopTab;
                            bagShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = bagShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }

            case Category.Beach:
                {
                    availableItem = RALVENIXGameConstants.beachCount;
                    if (!isShopButton)
                    {
                        if (!beachShuffledCloset)
                        {
                            beachClosetTab = shuffleList(TableUtilities.getTable<BeachTable>(GameDatas.instance.beachwears, haveCat, isShopButton));
                            allMyTables = beachClosetTab;
                            beachShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = beachClosetTab;
                        }
                    }
                    else
                    {
                        if (!beachShuffledShop)
                        {
                            beachShopTab = shuffleList(TableUtilities.getTable<BeachTable>(GameDatas.instance.beachwears, haveCat, isShopButton));
                            allMyTables = beachShopTab;
                            beachShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = beachShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }
            case Category.Dress:
                {
                    availableItem = RALVENIXGameConstants.dressCount;
                    if (!isShopButton)
                    {
                        if (!dressShuffledCloset)
                        {
                            dressClosetTab = shuffleList(TableUtilities.getTable<DressTable>(GameDatas.instance.dresses, haveCat, isShopButton));
                            allMyTables = dressClosetTab;
                            dressShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = dressClosetTab;
                        }
                    }
                    else
                    {
                        if (!dressShuffledShop)
                        {
                            dressShopTab = shuffleList(TableUtilities.getTable<DressTable>(GameDatas.instance.dresses, haveCat, isShopButton));
                            allMyTables = dressShopTab;
                            dressShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = dressShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }

            case Category.Hair:
                {
                    availableItem = RALVENIXGameConstants.hairCount;
                    allMyTables = TableUtilities.getTable<HairTable>(GameDatas.instance.hairs, haveCat, isShopButton);
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }
            // Eyes and Lips switch to the zoomed camera and record it for hidePreviewPanel; every
            // other category switches back to the main camera.
            case Category.Eyes:
                {
                    availableItem = RALVENIXGameConstants.eyesCount;
                    allMyTables = TableUtilities.getTable<EyesTable>(GameDatas.instance.eyes, haveCat, isShopButton);
                    mainCamera.gameObject.SetActive(false);
                    zoomedCamera.gameObject.SetActive(true);
                    isZoomedCamera = true;
                    break;
                }
            case Category.Lips:
                {
                    availableItem = RALVENIXGameConstants.lipsCount;
                    allMyTables = TableUtilities.getTable<LipsTable>(GameDatas.instance.lips, haveCat, isShopButton);
                    mainCamera.gameObject.SetActive(false);
                    zoomedCamera.gameObject.SetActive(true);
                    isZoomedCamera = true;
                    break;
                }
            case Category.Jewellery:
                {
                    availableItem = RALVENIXGameConstants.jewelleryCount;
                    if (!isShopButton)
                    {
                        if (!jewellShuffledCloset)
                        {
                            jewellClosetTab = shuffleList(TableUtilities.getTable<JewelleryTable>(GameDatas.instance.jewelleries, haveCat, isShopButton));
                            allMyTables = jewellClosetTab;
                            jewellShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = jewellClosetTab;
                        }
                    }
                    else
                    {
                        if (!jewellShuffledShop)
                        {
                            jewellShopTab = shuffleList(TableUtilities.getTable<JewelleryTable>(GameDatas.instance.jewelleries, haveCat, isShopButton));
                            allMyTables = jewellShopTab;
                            jewellShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = jewellShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }

            case Category.Pant:
                {
                    availableItem = RALVENIXGameConstants.pantCount;
                    if (!isShopButton)
                    {
                        if (!pantShuffledCloset)
                        {
                            pantClosetTab = shuffleList(TableUtilities.getTable<PantTable>(GameDatas.instance.pants, haveCat, isShopButton));
                            allMyTables = pantClosetTab;
                            pantShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = pantClosetTab;
                        }
                    }
                    else
                    {

                        if (!pantShuffledShop)
                        {
                            pantShopTab = shuffleList(TableUtilities.getTable<PantTable>(GameDatas.instance.pants, haveCat, isShopButton));
                            allMyTables = pantShopTab;
                            pantShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = pantShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }

            case Category.Shoes:
                {
                    availableItem = RALVENIXGameConstants.shoesCount;
                    if (!isShopButton)
                    {
                        if (!shoesShuffledCloset)
                        {
                            shoesClosetTab = shuffleList(TableUtilities.getTable<ShoeTable>(GameDatas.instance.shoes, haveCat, isShopButton));
                            allMyTables = shoesClosetTab;
                            shoesShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = shoesClosetTab;
                        }
                    }
                    else
                    {
                        if (!shoesShuffledShop)
                        {
                            shoesShopTab = shuffleList(TableUtilities.getTable<ShoeTable>(GameDatas.instance.shoes, haveCat, isShopButton));
                            allMyTables = shoesShopTab;
                            shoesShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = shoesShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }

            case Category.Top:
                {
                    availableItem = RALVENIXGameConstants.topCount;
                    Debug.Log("Came Here 1");
                    if (!isShopButton)
                    {
                        if (!topShuffledCloset)
                        {
                            TopClosetTab = shuffleList(TableUtilities.getTable<TopTable>(GameDatas.instance.tops, haveCat, isShopButton));
                            allMyTables = TopClosetTab;
                            topShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = TopClosetTab;
                        }
                    }
                    else
                    {
                        if (!topShuffledShop)
                        {
                            TopShopTab = shuffleList(TableUtilities.getTable<TopTable>(GameDatas.instance.tops, haveCat, isShopButton));
                            allMyTables = TopShopTab;
                            topShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = TopShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    Debug.Log("Came Here 2");
                    break;
                }
            case Category.Prop:
                {
                    availableItem = RALVENIXGameConstants.propCount;
                    if (!isShopButton)
                    {
                        if (!propShuffledCloset)
                        {
                            propClosetTab = shuffleList(TableUtilities.getTable<PropTable>(GameDatas.instance.prop, haveCat, isShopButton));
                            allMyTables = propClosetTab;
                            propShuffledCloset = true;
                        }
                        else
                        {
                            allMyTables = propClosetTab;
                        }
                    }
                    else
                    {

                        if (!propShuffledShop)
                        {
                            propShopTab = shuffleList(TableUtilities.getTable<PropTable>(GameDatas.instance.prop, haveCat, isShopButton));
                            allMyTables = propShopTab;
                            propShuffledShop = true;
                        }
                        else
                        {
                            allMyTables = propShopTab;
                        }
                    }
                    mainCamera.gameObject.SetActive(true);
                    zoomedCamera.gameObject.SetActive(false);
                    break;
                }
            default:
                {
                    break;
                }
        }
        print("availableItem:::" + availableItem);
        // A page normally holds 12 thumbnails. Shoes and Prop put everything on one page in a
        // single row, and the container is moved lower to fit.
        thumbInPanel = 12;
        // The old pages' children and the pages themselves are destroyed before new ones are made.
        for (int i = 0; i < ThumbcontentHolderArr.Length; i++)
        { //reset all content to zero
            if (ThumbcontentHolderArr[i] != null)
                foreach (Transform g in ThumbcontentHolderArr[i].transform)
                {
                    Destroy(g.gameObject);
                }
        }
        foreach (Transform g in ParentThumbPanel.transform)
        {
            Destroy(g.gameObject);
        }

        // The page count is the item count divided by items per page, rounded up: 30 items make 3
        // pages of 12, while 30 shoes make 1 page.
        int howManyThumbInPanel = 0;
        int howManyPanels = 0;
        float fGridCanvasWidth = (float)allMyTables.Count;
        howManyThumbInPanel = allMyTables.Count;
        fGridCanvasWidth = (float)allMyTables.Count;
        howManyPanels = 0;
        print("Total Thumbs:::" + fGridCanvasWidth);
        //Added Categories for Prop double row
        if (sCat.ToString() == "Shoes" || sCat.ToString() == "Prop")
        {
            thumbInPanel = howManyThumbInPanel;
            shiftableContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -400f);
        }
        else
        {
            shiftableContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -262f);
            thumbInPanel = 12;
        }
        RectTransform myCurrentRect = GetComponent<RectTransform>();
        float x = 0f;
        float y = 0f;
        thumbnailsGameObject = new List<GameObject>();
        if (allMyTables.Count <= 0)
        {
            // An empty tab shows the "nothinginthecloset" text and creates no pages.
            noItem.gameObject.SetActive(true);
            noItem.GetComponent<TextLocalize>().key = "nothinginthecloset";
        }
        else
        {
            ThumbcontentHolderArr = new GameObject[(int)Mathf.Ceil(fGridCanvasWidth / thumbInPanel)];
            for (int i = 0; i < (int)Mathf.Ceil(fGridCanvasWidth / thumbInPanel); i++)
            {
                GameObject go = Instantiate<GameObject>(lowerContentPanel);
                go.transform.parent = ParentThumbPanel.transform;
                go.transform.localScale = Vector2.one;
                go.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
                go.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
                go.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                ThumbcontentHolderArr[i] = go;
            }
            noItem.gameObject.SetActive(false);


            if (sCat.ToString() == "Shoes" || sCat.ToString() == "Prop")
            {
                // Only the first page is placed here, with panelCounter 0, so its x is 0;
                // incrementCount places later pages.
                ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(134 * thumbInPanel * panelCounter, 220);
            }
            else
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(804 * (panelCounter), 220);
            }

            // Grid layout: Shoes and Prop use one fixed row. Fewer than 10 items use five fixed
            // columns. Larger sets use two fixed rows.
            if (sCat.ToString() == "Shoes" || sCat.ToString() == "Prop")
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 1;
            }
            else if (allMyTables.Count < 10)
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 5;
            }
            else
            {
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
                ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 2;
            }


            // Every thumbnail is added to the page at panelCounter; incrementCount moves to the
            // next page after `thumbInPanel` items.
            for (int i = 0; i < allMyTables.Count; i++)
            {
                Table t = allMyTables[i];
                GameObject go = Instantiate<GameObject>(lowerThumbPrefab, ThumbcontentHolderArr[panelCounter].transform);
                go.name = i.ToString();
                thumbnailsGameObject.Add(go);
                ThumbnailScript gs = go.GetComponent<ThumbnailScript>();
                gs.initObject(t, i);
                incrementCount();
            }
            //to move parent based on which category is playing
            if (sCat.ToString() == "Shoes" || sCat.ToString() == "Prop")
            {
                // Shoes and Prop get a width of 134 (Shoes) or 144 (Prop) per item times the page
                // count once there are more than 6 items; 10 shoes give 1340. Six or fewer use a
                // fixed 864 per page.
                if (fGridCanvasWidth > 6)
                { // in case of shoes even height can cause issue
                    if (sCat.ToString() == "Shoes")
                    {
                        ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((134) * fGridCanvasWidth * ThumbcontentHolderArr.Length, y);
                    }
                    else
                    {
                        ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((144) * fGridCanvasWidth * ThumbcontentHolderArr.Length, y);
                    }
                }
                else
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(864 * ThumbcontentHolderArr.Length, y);
                }
                ParentThumbPanel.GetComponent<RectTransform>().anchorMin = new Vector2(740, 0f);
                ParentThumbPanel.GetComponent<RectTransform>().anchorMax = new Vector2(740, 0f);
            }
            else
            {

                // For other categories, a short last page (under 6 thumbs) with more than one page
                // adds 139 per thumb to the full pages' 834 each. 26 items, for example, give
                // 834×2 + 139×2 = 1946. If the asset pack is not fully downloaded, one extra 139
                // is added; otherwise it is 834 per page.
                if (ThumbcontentHolderArr[ThumbcontentHolderArr.Length - 1].transform.childCount < 6 && ThumbcontentHolderArr.Length > 1)
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2((834 * (ThumbcontentHolderArr.Length - 1)) + (139 * ThumbcontentHolderArr[ThumbcontentHolderArr.Length - 1].transform.childCount), y);
                }
                else if (!AssetDownloadHelper.assetsDownloaded || AssetDownloadHelper.instance.GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != AssetDownloadHelper.instance.IS_DOWNLOADED)
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(834 * ThumbcontentHolderArr.Length + 139, y);
                }
                else
                {
                    ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(834 * ThumbcontentHolderArr.Length, y);
                }

                ParentThumbPanel.GetComponent<RectTransform>().anchorMin = new Vector2(740, 0f);
                ParentThumbPanel.GetComponent<RectTransform>().anchorMax = new Vector2(740, 0f);
            }
        }

        // The strip is scrolled back to its start, keeping its vertical offset.
        ParentThumbPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, ParentThumbPanel.GetComponent<RectTransform>().offsetMin.y);
    }
    /// <summary>
    /// Logs the source and opens the downloadable-content popup over the scene.
    /// </summary>
    public void downloadAll()
    {
        GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen");
        GameMethods.loadAdditive("PopUp", "newContentAlert");
    }
    /// <summary>
    /// Called once after each thumbnail is added. With 12 per page, `tempCnt` goes from 1 to 13
    /// after the twelfth thumb, which moves to the next page and resets the count to 1. Pages after
    /// the first are placed 774 units apart, except for Shoes and Prop, which stay on a single
    /// page.
    /// </summary>
    public void incrementCount()
    {
        tempCnt++;

        if (panelCounter == ThumbcontentHolderArr.Length - 1)
        {
            int thumbLastPanel = tempCnt - 1;
        }
        if (tempCnt == thumbInPanel + 1)
        {
            panelCounter++;

            if (panelCounter < ThumbcontentHolderArr.Length)
            {
                if (myEvent.currentCat.ToString() == "Shoes" || myEvent.currentCat.ToString() == "Prop")
                {

                }
                else
                {
                    ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(774 * (panelCounter), 220);
                }
            }

            tempCnt = 1;
        }
    }
    /// <summary>
    /// When the time-restyle panel is open, this logs the restyle with the outfit codes, time spent
    /// and event name. It then always goes back through the back-button handler. Single-player may
    /// show an interstitial afterwards.
    /// </summary>
    public void onClickRestyle()
    {
        if (timeRestylePanel.activeSelf)
        {
            GAHelper.LogFireBaseEvent("restyle_se", "level", int.Parse(GameDatas.instance.EventCount) + 1);

            string outfitID = string.Empty;
            if (myEvent.getDressIndex(Category.Top) != -1)
            {
                outfitID += "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");

            }

            if (myEvent.getDressIndex(Category.Pant) != -1)
            {
                outfitID += ",PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");

            }

            if (myEvent.getDressIndex(Category.Dress) != -1)
            {
                outfitID += "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");

            }
            if (myEvent.getDressIndex(Category.Beach) != -1)
            {
                outfitID += "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Hair) != -1)
            {
                outfitID += ",HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");

            }
            if (myEvent.getDressIndex(Category.Shoes) != -1)
            {
                outfitID += ",SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");

            }
            if (myEvent.getDressIndex(Category.Bag) != -1)
            {
                outfitID += ",BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");

            }
            if (myEvent.getDressIndex(Category.Jewellery) != -1)
            {
                outfitID += ",JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Accessory) != -1)
            {
                outfitID += ",ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
            }
            if (myEvent.getDressIndex(Category.Prop) != -1)
            {
                outfitID += ",PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
            }
            GAHelper.LogFireBaseEvent("restyle_se", "assest_id", outfitID);

            GAHelper.LogFireBaseEvent("restyle_se", "time_spent", (GameDatas.instance.timeSpent));
            GAHelper.LogFireBaseEvent("restyle_se", "event_name", EventName);
        }
        GAHelper.LogEvent("SD Restyle - Level " + (GameDatas.instance.EventCount + 1), "Tap");
        onBackPressed();
        if (RALVENIXGameConstants.IngameInterstitial == 1 && !GameDatas.instance.onlineContest)
        {
            RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
        }
    }
    /// <summary>
    /// Delegates to the shared back-button handler and hides the coin-store purchase text.
    /// </summary>
    public void onBackPressed()
    {
        BackButtonScript.instance.backButtonPressed();
        ingameCoinStore.IAPText.SetActive(false);
    }
    /// <summary>
    /// Builds the file path for a saved single-player design, creating the folder on first use. The
    /// number is the count of existing files plus one. For example, event 7 with score 83 and 4
    /// saved files gives "FD_7_9_5.png.bytes".
    /// </summary>
    private static string creationName()
    {
        //create directory if it doesnt exists
        string profilePath = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
        bool isExists = System.IO.Directory.Exists(profilePath); if (!isExists) { Directory.CreateDirectory(profilePath); }
        int numberofDesigns = (System.IO.Directory.GetFiles(profilePath).Length) + 1;
        return string.Format("{0}/Profile/SinglePlayer/FD_{1}.png.bytes", Application.persistentDataPath, GameDatas.instance.SinglePlayerEventID + "_" + Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10f) + "_" + numberofDesigns);
    }
    /// <summary>
    /// Returns a path in FD_Gallery named after the current local time to the second, creating the
    /// folder if needed. The width and height arguments do not affect the name.
    /// </summary>
    private static string ScreenShotName(int width, int height)
    {
        string pathy = string.Format("{0}/FD_Gallery/", Application.persistentDataPath);
        bool exists = System.IO.Directory.Exists(pathy); if (!exists) { Directory.CreateDirectory(pathy); }
        return string.Format("{0}/FD_Gallery/FD_{1}.png", Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
    /// <summary>
    /// Renders screenShotCam at 600×875 RGBA and returns the PNG bytes. The camera is enabled only
    /// for the capture. Single-player also writes a copy through creationName. Any exception
    /// returns null.
    /// </summary>
    private byte[] getScreenShotBytes()
    {
        try
        {
            screenShotCam.gameObject.SetActive(true);
            int resWidth = 600;
            int resHeight = 875;

            RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
            screenShotCam.targetTexture = rt;
            Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGBA32, false);
            screenShotCam.Render();
            RenderTexture.active = rt;

            screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
            screenShotCam.targetTexture = null;
            RenderTexture.active = null;

            Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            screenShotCam.gameObject.SetActive(false);

            if (!GameDatas.instance.onlineContest)
            {
                string filename = creationName();

                System.IO.File.WriteAllBytes(filename, bytes);
            }
            return bytes;
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// Fills `{0}` placeholders in the box's current text with `amount` through string.Format, so
    /// the text must already hold a format pattern.
    /// </summary>
    public void manageLocalizedText(Text textBox, string amount)
    {
        string toLocalize = textBox.text;
        string mtext = toLocalize.Replace("@@@", amount);
        textBox.text = string.Format(toLocalize, amount);
    }
    /// <summary>
    /// Shows the "buy this item" popup. Shoes and props use the shoe variant; other items use the
    /// main popup and hide Shiftable_Container if it is active. Both variants offer Buy Now instead
    /// of Buy Coins. The Preview button is greyed while the popup is open. The coin and price texts
    /// are written to both variants, so switching popups never shows stale text.
    /// </summary>
    public void displayLockedScreen(string item, int coins)
    {
        Text toChange = this.lockedScoreTxt;
        if (item.IndexOf("shoes") >= 0 || item.IndexOf("prop") >= 0)
        {
            lockedPopUpShoePanel.SetActive(true);
            lockedPopUpPanel.SetActive(false);
            GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
            buyCoinShoe.gameObject.SetActive(false);
            buyNowShoe.gameObject.SetActive(true);
            ingameCoinStore.ingameStoreShoePatch.SetActive(false);
            notEnoughShoeText.gameObject.SetActive(false);
            lockedShoeText.gameObject.SetActive(true);

        }
        else
        {
            lockedPopUpPanel.SetActive(true);
            lockedPopUpShoePanel.SetActive(false);
            buyCoin.gameObject.SetActive(false);
            buyNow.gameObject.SetActive(true);
            ingameCoinStore.ingameStorePatch.SetActive(false);
            notEnoughCoinText.gameObject.SetActive(false);
            lockedText.gameObject.SetActive(true);
            GameObject myObj = GameObject.Find("Shiftable_Container");
            if (myObj != null)
            {
                myObj.SetActive(false);
            }
        }

        ingameCoinStore.IAPText.SetActive(false);
        lowerTabPanel.SetActive(true);
        PreviewButtonGrey.gameObject.SetActive(true);
        PreviewButton.gameObject.SetActive(false);

        // Text is chosen by currentLanguage, with English for codes not listed.
        string key;
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Vous avez besoin de " + coins + " pièces pour acheter cet article." +
                "Aimeriez-vous l'acheter?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "You need " + coins + " coins to buy this item." +
                " Would you like to buy it?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Hai bisogno di " + coins + " monete per acquistare questo oggetto." +
                "Vuoi acquistarlo?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "¡Necesitas " + coins + " monedas para comprar este objeto." +
                "¿Quieres comprarlo?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Você precisa de " + coins + " moedas para comprar este item." +
                "Você gostaria de comprá-lo?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Du hast " + RALVENIXGameConstants.coinBalance + " Münzen";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Du brauchst " + coins + " Münzen," +
                "um dieses Kleidungsstück zu kaufen. Möchtest du es kaufen?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 6)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Kamu punya " + RALVENIXGameConstants.coinBalance + " Koin";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Вам нужно " + coins + " монет";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 7)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "У вас " + RALVENIXGameConstants.coinBalance + " монет";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "чтобы купить этот предмет. Хотите его купить?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 8)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "" + RALVENIXGameConstants.coinBalance + " Altının Var";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Вам нужно " + coins + " монет, чтобы купить этот предмет. Хотите его купить?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 9)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "必需品";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "このアイテムを購入するには " + coins + " コインが必要です。購入しますか。";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 10)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "您有{0}个硬币";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "您需要 " + coins + " 硬币购买此物品。您确定要买吗？";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "You need " + coins + " coins to buy this item." +
                " Would you like to buy it?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        // Records where the locked-item flow was opened from, for later analytics.
        if (GameDatas.instance.onlineContest)
        {
            RALVENIXGameConstants.BotLookAccessed = "se_ingame";
        }
        else
        {
            RALVENIXGameConstants.BotLookAccessed = "sd_ingame";
        }
    }
    /// <summary>
    /// Shows the popup for an item the player cannot afford, logs it, hides the tabs and both
    /// Preview buttons, and shows the coin packs.
    /// </summary>
    public void displayNotEnoughCoin(string item, int coins)
    {
        if (item.IndexOf("shoes") >= 0 || item.IndexOf("prop") >= 0)
        {
            buyCoin.gameObject.SetActive(true);
            buyNowShoe.gameObject.SetActive(false);
            lockedPopUpPanel.SetActive(false);
            GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
            lockedPopUpShoePanel.SetActive(true);
        }
        else
        {
            buyCoin.gameObject.SetActive(true);
            buyNow.gameObject.SetActive(false);
            lockedPopUpPanel.SetActive(true);
            lockedPopUpShoePanel.SetActive(false);
            GameObject myObj = GameObject.Find("Shiftable_Container");
            if (myObj != null)
            {
                myObj.SetActive(false);
            }
        }
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));

        }
        else
        {
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "Level", (GameDatas.instance.contestId + 1));
        }
        lowerTabPanel.SetActive(false);
        PreviewButton.gameObject.SetActive(false);
        PreviewButtonGrey.gameObject.SetActive(false);

        buyCoin.gameObject.SetActive(false);
        buyCoinShoe.gameObject.SetActive(false);

        ingameCoinStore.displayCoinPack();
        string key;

        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Cet article coûte " + coins + " pièces. Acheter plus?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "This item costs " + coins + " coins. Buy more?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Dieses Kleidungsstück kostet  " + coins + " Münzen. Kauf mehr?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            lockedScoreTxt.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
            Text toChange2 = this.lockedShoeText;
            key = "Questo oggetto costa " + coins + " monete. Compra di più?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            lockedScoreTxt.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
            Text toChange2 = this.lockedShoeText;
            key = "Este objeto cuesta " + coins + " monedas. ¿Comprar más?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "Este item custa " + coins + " moedas. Compre mais?";
            this.lockedText.text = key;
            toChange2.text = key;
        }
        else
        {
            Text sameDup = this.lockedScoreShoeTxt;
            key = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
            this.lockedScoreTxt.text = key;
            sameDup.text = key;
            Text toChange2 = this.lockedShoeText;
            key = "This item costs " + coins + " coins. Buy more?";
            this.lockedText.text = key;
            toChange2.text = key;
        }

        // Finally the price sentence is moved into both score texts and both message texts are
        // cleared, so the popup shows only the price line. In English, for example, both score
        // texts read "This item costs 50 coins. Buy more?". Branches that skip lockedScoreShoeTxt
        // make no difference because these lines overwrite it.
        lockedScoreTxt.text = lockedShoeText.text;
        lockedScoreShoeTxt.text = lockedShoeText.text;
        string tempForMerger = string.Empty;
        lockedShoeText.text = tempForMerger;
        lockedText.text = tempForMerger;
    }
    /// <summary>
    /// Rebuilds the colour swatches for a multi-colour item, one thumbnail per option.
    /// `colorOptions` must be at most six, the length of the getColors array.
    /// </summary>
    public void displayMultiColorPanel(Table table)
    {
        int colorCount = table.colorOptions;
        multiColorPanel.SetActive(true);
        foreach (Transform g in multiColorContent.transform)
        {
            Destroy(g.gameObject);
        }
        Color[] colors = getColors(table);
        for (int i = 0; i < colorCount; i++)
        {
            GameObject go = Instantiate<GameObject>(lowerThumbPrefab, multiColorContent.transform);
            ThumbnailScript gs = go.GetComponent<ThumbnailScript>();
            gs.initObject(table, colors[i], i);
        }
    }
    /// <summary>
    /// Returns the same six colours for every table.
    /// </summary>
    Color[] getColors(Table t)
    {
        return new Color[] { Color.white, Color.red, Color.blue, Color.black, Color.yellow, Color.green };
    }


    /// <summary>
    /// Instantiates a side button under sidePanel and passes it the category's selected and
    /// unselected sprites, the category, this screen and its position. An unlisted category leaves
    /// the button uninitialised.
    /// </summary>
    CanvasOptions addSideButton(Category cat, int id)
    {
        GameObject og = Instantiate<GameObject>(sideButtonPrefab, sidePanel.transform);
        CanvasOptions co = og.GetComponent<CanvasOptions>();
        switch (cat)
        {
            case Category.Accessory:
                co.initObject(selAccessory, unSAccessory, cat, this, id);
                break;
            case Category.Bag:
                co.initObject(selBag, unSBag, cat, this, id);
                break;
            case Category.Beach:
                co.initObject(selBeach, unSBeach, cat, this, id);
                break;
            case Category.Dress:
                co.initObject(selDress, unSDress, cat, this, id);
                break;
            case Category.Hair:
                co.initObject(selHair, unSHair, cat, this, id);
                break;
            case Category.Jewellery:
                co.initObject(selJewellery, unSJewellery, cat, this, id);
                break;
            case Category.Pant:
                co.initObject(selPant, unSPant, cat, this, id);
                break;
            case Category.Shoes:
                co.initObject(selShoes, unSShoes, cat, this, id);
                break;
            case Category.Top:
                co.initObject(selTop, unSTop, cat, this, id);
                break;
            case Category.Prop:
                co.initObject(selProp, unSProp, cat, this, id);
                break;
            case Category.Eyes:
                co.initObject(selEyes, unSEyes, cat, this, id);
                break;
            case Category.Lips:
                co.initObject(selLips, unSLips, cat, this, id);
                break;
            default:
                break;

        }
        return co;
    }
    /// <summary>
    /// Adds one lower tab. Before labelling it, a locked item still worn after the lock popup
    /// closed is stripped.
    /// </summary>
    CanvasCategory addLowerButton(SubCategory cat)
    {
        GameObject og = Instantiate<GameObject>(lowerTabPrefab, lowerTabPanel.transform);
        CanvasCategory co = og.GetComponent<CanvasCategory>();
        // added to ensure Item unlocked or not on category change
        if (((instance.PreviewButtonGrey).gameObject.activeSelf) && lockedItemApplied)
        {
            // This runs only while the grey Preview button is showing; it is hidden again below.
            // Across one getMySubCategories call, only the first tab clears. The category's stored
            // index is set to -1 and its renderers blanked, with base layers restored as in
            // onClickOtherCategoryNO.
            myEvent.setValues(currentCategory, -1);
            switch (currentCategory)
            {
                case Category.Accessory:
                    {
                        accessorySprite.sprite = null;
                        accessoryBodySprite.sprite = null;
                        accessoryFaceSprite.sprite = null;
                        accessoryHijabSprite.sprite = null;
                        hairSprite.enabled = true;
                        if (hairSprite.sprite != null)
                        {
                            default_hair.enabled = false;
                        }
                        else
                        {
                            default_hair.enabled = true;
                        }
                        IsHijabApplied = false;

                    }
                    break;

                case Category.Bag:
                    {
                        bagSprite.sprite = null;
                    }
                    break;

                case Category.Beach:
                    {
                        beachSprite.sprite = null;
                        inner_top.enabled = true;
                        inner_bottom.enabled = true;
                    }
                    break;

                case Category.Dress:
                    {

                        dressSprite.sprite = null;
                        inner_top.enabled = true;
                        inner_bottom.enabled = true;
                        dressHijabSprite.sprite = null;

                        hairSprite.enabled = true;
                        if (hairSprite.sprite != null)
                        {
                            default_hair.enabled = false;
                        }
                        else
                        {
                            default_hair.enabled = true;
                        }
                        IsHijabDressApplied = false;
                    }
                    break;

                case Category.Hair:
                    {
                        hairSprite.sprite = ResourceLoader.Load("/Hair/Hair_1"); ;
                        default_hair.enabled = true;
                    }
                    break;

                case Category.Eyes:
                    {
                        eyesSprite.sprite = null;
                        default_eyes.enabled = true;
                    }
                    break;

                case Category.Lips:
                    {
                        lipsSprite.sprite = null;
                        default_lips.enabled = true;
                    }
                    break;

                case Category.Jewellery:
                    {
                        jewellerySprite.sprite = null;
                    }
                    break;

                case Category.Pant:
                    {
                        pantSprite.sprite = null;
                        pantSkirtSprite.sprite = null;
                        inner_bottom.enabled = true;
                    }
                    break;

                case Category.Shoes:
                    {
                        shoesSprite.sprite = null;
                        longshoesSprite.sprite = null;
                        default_shoe.enabled = true;
                    }
                    break;

                case Category.Top:
                    {

                        topSprite.sprite = null;
                        inner_top.enabled = true;
                    }
                    break;
                case Category.Prop:
                    {
                        propSprite.sprite = null;
                    }
                    break;

                default:
                    break;

            }
            instance.PreviewButtonGrey.gameObject.SetActive(false);
            instance.PreviewButton.gameObject.SetActive(true);
            lockedPopUpPanel.SetActive(false);
            GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        }
        // Tab labels: the Hair category's single tab reads "HAIRSTYLE", the other style tabs read
        // "CLOSET", and Shop reads "ITEMS".
        switch (cat)
        {
            case SubCategory.Casual:
                if (GameDatas.instance.sideCanvasSelected.getMe().ToString() == "Hair")
                {
                    co.initObject("HAIRSTYLE", cat, this);
                }
                else
                {
                    co.initObject("CLOSET", cat, this);
                }
                break;
            case SubCategory.Events:
                co.initObject("CLOSET", cat, this);
                break;
            case SubCategory.Formal:
                co.initObject("CLOSET", cat, this);
                break;
            case SubCategory.Party:
                co.initObject("CLOSET", cat, this);
                break;
            case SubCategory.Sporty:
                co.initObject("CLOSET", cat, this);
                break;
            case SubCategory.Beach:
                co.initObject("CLOSET", cat, this);
                break;
            case SubCategory.Shop:
                co.initObject("ITEMS", cat, this);
                break;
            default:
                break;

        }
        return co;
    }
    /// <summary>
    /// Rebuilds the tabs for the clicked category (Hair without a Shop tab). It shows Clear when
    /// the current accessory or jewellery slot is filled. When a hijab is worn it may warn about
    /// hair, jewellery or accessories; each warning shows once per flag and at most three times
    /// overall.
    /// </summary>
    public void performSideCanvasClick(Category cat)
    {
        switch (cat)
        {
            case Category.Accessory:
                getMySubCategories(true);
                break;
            case Category.Bag:
                getMySubCategories(true);
                break;
            case Category.Beach:
                getMySubCategories(true);
                break;
            case Category.Dress:
                getMySubCategories(true);
                break;
            case Category.Hair:
                getMySubCategories(false);
                break;
            case Category.Jewellery:
                getMySubCategories(true);
                break;
            case Category.Pant:
                getMySubCategories(true);
                break;
            case Category.Shoes:
                getMySubCategories(true);
                break;
            case Category.Top:
                getMySubCategories(true);
                break;
            case Category.Prop:
                getMySubCategories(true);
                break;
            case Category.Eyes:
                getMySubCategories(true);
                break;
            case Category.Lips:
                getMySubCategories(true);
                break;
            default:
                break;

        }
        if (cat.Equals(Category.Accessory) || cat.Equals(Category.Jewellery))
        {
            int myCatCloth = myEvent.getDressIndex(cat);
            if (myCatCloth != -1)
            {
                ButtonClear.gameObject.SetActive(true);
            }
            else
            {
                ButtonClear.gameObject.SetActive(false);
            }
        }
        else
        {
            ButtonClear.gameObject.SetActive(false);
        }

        if (IsHijabApplied || IsHijabDressApplied)
        {
            if (cat.ToString() == "Hair" && !hijabAlertShownForHair && RALVENIXGameConstants.HijabHairAlertCount < 3)
            {
                hijabAlertShownForHair = true;
                RALVENIXGameConstants.HijabHairAlertCount++;
                GameMethods.loadAdditive("PopUp", "HijabAlertHair");
            }
            else if (cat.ToString() == "Jewellery" && !hijabAlertShownForJewellery && RALVENIXGameConstants.HijabJewelAlertCount < 3)
            {
                hijabAlertShownForJewellery = true;
                RALVENIXGameConstants.HijabJewelAlertCount++;
                GameMethods.loadAdditive("PopUp", "HijabAlertJewellery");
            }
            else if (cat.ToString() == "Accessory" && !hijabAlertShownForDress && RALVENIXGameConstants.HijabDressAlertCount < 3 && IsHijabDressApplied)
            {
                hijabAlertShownForDress = true;
                RALVENIXGameConstants.HijabDressAlertCount++;
                GameMethods.loadAdditive("PopUp", "HijabAlertAccessory");
            }

        }
        if (RALVENIXGameConstants.IngameInterstitial == 1 && !GameDatas.instance.onlineContest)
        {
            RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
        }
    }
    /// <summary>
    /// Resets the paging counters that loadMyThumbNails and incrementCount rely on, then reloads.
    /// The tab argument is unused; the selection is read from GameDatas.
    /// </summary>
    public void performLowerCanvasClick(SubCategory cat)
    {
        tempCnt = 1; row = 1; panelCounter = 0;
        
            loadMyThumbNails();
    }
    /// <summary>
    /// Looks up an item's layer category in the layer XML. Item(12, "dress"), for example, queries
    /// "dress&gt;0&gt;item12&gt;0&gt;category&gt;0&gt;_text". An index of -1, an empty result or
    /// any exception returns an empty string. It also stores n and t in `element` and `type`.
    /// </summary>
    public string Item(int n, string t = "")
    {
        try
        {
            element = n;
            type = t;
            if (element != -1)
            {
                if (GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text").Length >= 1)
                {
                    return GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text");
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Refreshes the lock popup texts with the new balance if either popup is open, and always
    /// updates the coin counter.
    /// </summary>
    public void handleLockPanel()
    {
        if (lockedPopUpPanel.activeSelf || lockedPopUpShoePanel.activeSelf)
        {
            displayLockedScreen(currentItem, unlockCoin);
        }
        totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    /// <summary>
    /// Logs the shortfall and context. It tags the store entry point and bot-look source by mode,
    /// then opens the store scene additively.
    /// </summary>
    public void notEnoughCoinOpenStore()
    {
        GAHelper.LogFireBaseEvent("assets", "coin_difference", (RALVENIXGameConstants.coinBalance - unlockCoin));

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));

        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);

        GAHelper.LogFireBaseEvent("assets", "buy_coins", 1);
        if (GameDatas.instance.onlineContest)
        {
            RALVENIXGameConstants.storeAccessed = "se_asset_popup";
            RALVENIXGameConstants.BotLookAccessed = "se_ingame";
        }
        else
        {
            RALVENIXGameConstants.storeAccessed = "sd_asset_popup";
            RALVENIXGameConstants.BotLookAccessed = "sd_ingame";
        }
        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        GameMethods.loadAdditive("Store", string.Empty);
    }
    /// <summary>
    /// Opens the store from the play screen with a generic entry tag.
    /// </summary>
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Ingame Screen";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    /// <summary>
    /// Buys the current locked item. It logs the purchase, marking coins as "bought" when
    /// BoughtCoin is at least 80% of the price (100 coins needs 80 bought). It then marks the first
    /// table row with a matching scoreMap as "unlocked" and saves it through the data connection.
    /// </summary>
    public void unlockSpecificItem()
    {
        IngameCoinStore.instance.IAPText.SetActive(false);
        lowerTabPanel.SetActive(true);
        Category currentCat = GameDatas.instance.sideCanvasSelected.getMe();
        GAHelper.LogFireBaseEvent("assets", "buy_now", 1);
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "Level", (int.Parse(GameDatas.instance.EventCount) + 1));

        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "Level", (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent("assets", "coin_value", unlockCoin);

        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);
        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed);
        if (RALVENIXGameConstants.BoughtCoin >= (unlockCoin * 0.8f))
        {
            GAHelper.LogFireBaseEvent("assets", "coin_source", "bought");
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "coin_source", "earned");
        }
        switch (currentCat.ToString())
        {//                MyGame.Category{Accessory,Bag,Beach,Dress,Hair,Jewellery,Pant,Shoes,Top,Prop,Eyes,Lips}
            case "Dress":
                {
                    foreach (DressTable d in GameDatas.instance.dresses)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Top":
                {
                    foreach (TopTable d in GameDatas.instance.tops)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Pant":
                {
                    foreach (PantTable d in GameDatas.instance.pants)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Shoes":
                {
                    foreach (ShoeTable d in GameDatas.instance.shoes)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Jewellery":
                {
                    foreach (JewelleryTable d in GameDatas.instance.jewelleries)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Bag":
                {
                    foreach (BagTable d in GameDatas.instance.bags)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Accessory":
                {
                    foreach (AccTable d in GameDatas.instance.accessories)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Beach":
                {
                    foreach (BeachTable d in GameDatas.instance.beachwears)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Prop":
                {
                    foreach (PropTable d in GameDatas.instance.prop)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Eyes":
                {
                    foreach (EyesTable d in GameDatas.instance.eyes)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            case "Lips":
                {
                    foreach (LipsTable d in GameDatas.instance.lips)
                    {
                        if (d.scoreMap.Equals(currentItem))
                        {
                            d.lockState = "unlocked";
                            GameDatas.instance.connection.Update(d);
                            break;
                        }
                    }
                }
                break;
            default:
                break;
        }
        // Deduct from wallet
        GAHelper.spendVirtualCurrency(unlockCoin, currentCat.ToString());
        // The coin balance, totals and user properties are updated locally, while updateInventory
        // reports the unlock to the server in the background.
        if (GameDatas.instance.onlineContest)
            GAHelper.LogEvent("Buy asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), currentItem + "_" + (unlockCoin.ToString()), 1);
        else
            GAHelper.LogEvent("Buy asset", "SD:" + (GameDatas.instance.contestId + 1), currentItem + "_" + (unlockCoin.ToString()), 1);
        StartCoroutine(updateInventory());
        RALVENIXGameConstants.coinBalance -= unlockCoin;
        RALVENIXGameConstants.totalCoinSpent += unlockCoin;
        RALVENIXGameConstants.totalClosetValue += unlockCoin;
        GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
        GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
        GAHelper.UserProperty("total_closet_value", RALVENIXGameConstants.totalClosetValue);

        totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
        RALVENIXGameConstants.lockedItemCount -= 1;
        RALVENIXGameConstants.ItemUnlockCounter += 1;
        GAHelper.UserProperty("unlock_asset", RALVENIXGameConstants.ItemUnlockCounter);

        // When no locked items remain, the unlock-everything achievement is granted.
        if (RALVENIXGameConstants.lockedItemCount <= 0)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_UNLOCK_ALL_GARMENT);
            RALVENIXGameConstants.unlockedAll = true;
        }
        RALVENIXGameConstants.UpdateItemOnCloud(currentItem);
        // The lock popups close, the normal Preview button returns and the locked-item state is
        // cleared, so the item is treated as owned from now on.
        lockedPopUpPanel.SetActive(false);
        GameObject.Find("LowerDesignPanel").transform.GetChild(0).gameObject.SetActive(true);
        lockedPopUpShoePanel.SetActive(false);
        instance.PreviewButtonGrey.gameObject.SetActive(false);
        instance.PreviewButton.gameObject.SetActive(true);
        lockedItemApplied = false;
        instance.lockedItemID = 0;
        instance.isItemLocked = false;

        // Appends the item to unlockedOutfits at outfitUnlockCount; the array must be longer than
        // that index or the assignment throws.
        string[] temp = RALVENIXGameConstants.unlockedOutfits;
        temp[RALVENIXGameConstants.outfitUnlockCount] = currentItem;
        RALVENIXGameConstants.outfitUnlockCount += 1;
        RALVENIXGameConstants.unlockedOutfits = temp;

        // Every shuffle cache is cleared so the next thumbnail load refetches tables with the new
        // lock state, and the current tab is reloaded.
        propShuffledShop = false; propShuffledCloset = false;
        accessoryShuffledShop = false; accessoryShuffledCloset = false;
        dressShuffledShop = false; dressShuffledCloset = false;
        jewellShuffledShop = false; jewellShuffledCloset = false;
        pantShuffledShop = false; pantShuffledCloset = false;
        shoesShuffledShop = false; shoesShuffledCloset = false;
        topShuffledShop = false; topShuffledCloset = false;
        beachShuffledShop = false; beachShuffledCloset = false;
        bagShuffledShop = false; bagShuffledCloset = false;
        lipsShuffledCloset = false;
        eyesShuffledCloset = false;
        lipsShuffledShop = false;
        eyesShuffledShop = false;
        performLowerCanvasClick(SubCategory.Shop);
    }

    /// <summary>
    /// Posts the unlocked item and its cost as a form to the inventory endpoint when a network
    /// connection is available. The reply is read but not acted on, and nothing is sent while
    /// offline.
    /// </summary>
    IEnumerator updateInventory()
    {
        string url = RALVENIXGameConstants.BASE_URL + "/update_inventory";
        WWWForm _form = new WWWForm();
        _form.AddField("game_id", RALVENIXGameConstants._gameId);
        _form.AddField("user_id", RALVENIXGameConstants.googlePlayerId);
        _form.AddField("lang", RALVENIXGameConstants.GameLanguage);
        _form.AddField("item_id", currentItem);
        _form.AddField("unlock_cost", unlockCoin);
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            WWW www = new WWW(url, _form);
            yield return www;
            if (www.error == null)
            {
                if (www.text.ToLower().Equals("ok"))
                {
                }
            }
        }
    }

    /// <summary>
    /// Decides among four storage-permission states. If permission is granted, it captures. If it
    /// was never requested (no "CameraPermissionAdded" key), it shows the explain-then-continue
    /// popup. If Android asks for a rationale, it shows the same popup. If it was refused before
    /// with no rationale requested, it shows the popup whose Okay button leads to settings. In all
    /// but the first case `askStoragePermission` is set.
    /// </summary>
    public void SaveImage()
    {
        string[] permissions = { "android.permission.WRITE_EXTERNAL_STORAGE" };
        if (Prime31.EtceteraAndroid.checkSelfPermission(permissions[0]))
        {
            btnScreenshot.interactable = false;
            RALVENIXGameConstants.saveImageCounter++;
            previewPanel.SetActive(false);
            // takeScreenShot renders synchronously up to its first yield, so the capture happens
            // while previewPanel is off and the panel is turned back on straight after.
            StartCoroutine(takeScreenShot());
            previewPanel.SetActive(true);
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(permissions[0]) && !PlayerPrefs.HasKey("CameraPermissionAdded"))
        {
            permissionText1.gameObject.SetActive(true);
            okayButton.SetActive(false);
            continueButton.SetActive(true);
            permissionText2.gameObject.SetActive(false);
            permissionPopup.SetActive(true);
            RALVENIXGameConstants.askStoragePermission = true;
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(permissions[0]) && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]) && RALVENIXGameConstants.askStoragePermission)
        {
            okayButton.SetActive(false);
            continueButton.SetActive(true);
            permissionText1.gameObject.SetActive(true);
            permissionText2.gameObject.SetActive(false);
            RALVENIXGameConstants.askStoragePermission = true;
            permissionPopup.SetActive(true);
        }
        else if (!Prime31.EtceteraAndroid.checkSelfPermission(permissions[0]) && PlayerPrefs.HasKey("CameraPermissionAdded") && !Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
        {
            okayButton.SetActive(true);
            continueButton.SetActive(false);
            permissionText1.gameObject.SetActive(false);
            permissionText2.gameObject.SetActive(true);
            RALVENIXGameConstants.askStoragePermission = true;
            permissionPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Opens this app's system settings page through the Android JNI bridge, with the package name
    /// taken from the current activity. Any exception is ignored, so outside Android the popup
    /// simply closes.
    /// </summary>
    public void openAppSetting()
    {
        permissionPopup.SetActive(false);
        try
        {
            using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string packageName = currentActivity.Call<string>("getPackageName");

                    using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
                        {
                            using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
                            {
                                intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                                intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);
                                currentActivity.Call("startActivity", intentObject);
                            }
                        }
                    }

                }
            }

        }
        catch (Exception)
        {

        }

    }
    /// <summary>
    /// Same Camera.main capture as the share path, saved to FD_Gallery and then to the device
    /// gallery. The album entry name includes saveImageCounter. After 0.5 s it plays the camera
    /// sound without looping, restarts the flash object, plays its animation and hands over to
    /// waitAndPerfectSnap.
    /// </summary>
    private IEnumerator takeScreenShot()
    {
        int resWidth = 500;
        int resHeight = 800;

        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        Camera.main.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        Camera.main.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        Camera.main.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        string filename = ScreenShotName(resWidth, resHeight);
        System.IO.File.WriteAllBytes(filename, bytes);
        if (Prime31.EtceteraAndroid.saveImageToGallery(filename, "FDGallery/FD_" + RALVENIXGameConstants.saveImageCounter))
        {
            Debug.Log("Saved");
        }
        else
        {
            Debug.Log("Not Saved");
        }

        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.GetComponent<AudioSource>().loop = false;
        SoundManager.PlaySound(GameSounds.camera);
        cameraEffect.SetActive(false);
        // The flash object is turned off and on again so its animation starts from the beginning.
        cameraEffect.SetActive(true);
        anim.Play("camera_flash");
        StartCoroutine(waitAndPerfectSnap());
    }

    /// <summary>
    /// Stores "CameraPermissionAdded" before the native request, so SaveImage can later tell a
    /// refused request from one never made.
    /// </summary>
    public void ShowNativePermissionPopup()
    {

        permissionPopup.SetActive(false);
        PlayerPrefs.SetInt("CameraPermissionAdded", 1);
        print("ShowNativePermissionPopup********************");
        Prime31.EtceteraAndroid.requestPermissions(new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, 575757);
    }
    public void showCaseYourBrand()
    {
        GameMethods.loadAdditive("PopUp", "showCaseBrand");
    }
    /// <summary>
    /// Closes both the Perfect Snap panel and the permission popup.
    /// </summary>
    public void onPermissionPopupClosed()
    {
        perfectSnapPanel.SetActive(false);
        permissionPopup.SetActive(false);
    }

    /// <summary>
    /// Places the preview-lock popup lower for Shoes and Prop, where the thumbnail strip sits
    /// further down, then turns it on.
    /// </summary>
    public void showTogglePreviewLockPopup()
    {
        if (myEvent.currentCat.ToString() == "Shoes" || myEvent.currentCat.ToString() == "Prop")
        {
            togglePreviewLockPopup.PopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -150);
        }
        else
        {
            togglePreviewLockPopup.PopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -22);
        }
        togglePreviewLockPopup.TurnOnPopup();
    }
    /// <summary>
    /// Downloads ResourceLoader.imageName from the downloadable-content folder and writes it to
    /// imageLocation. It then builds a centred sprite from the bytes and assigns it to the renderer
    /// waiting for it, if any. The sprite is named after the last path segment before its first
    /// dot, so "Dress/Dress_41.png" gives "Dress_41".
    /// </summary>
    public IEnumerator loadIndividualImage()
    {
        Debug.Log("loadIndividualImage: " + (RALVENIXGameConstants.DownloadableContentURL + "allAssets_v1/" + ResourceLoader.imageName + ".png.bytes"));
        WWW laod_Outfit = new WWW(RALVENIXGameConstants.DownloadableContentURL + "allAssets_v1/" + ResourceLoader.imageName + ".png.bytes");
        Debug.Log("LOAD:" + laod_Outfit.bytes.Length);
        yield return laod_Outfit;
        Debug.Log("LOAD:" + laod_Outfit.bytes.Length);
        System.IO.File.WriteAllBytes(ResourceLoader.imageLocation, laod_Outfit.bytes);
        
        Texture2D tex = null;
        if (File.Exists(ResourceLoader.imageLocation))
        {
            byte[] fileData = File.ReadAllBytes(ResourceLoader.imageLocation);
        }
        tex = new Texture2D (1, 1, TextureFormat.RGBA32, false);
        tex.LoadImage (laod_Outfit.bytes);
        ResourceLoader.IndividualImage = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
        if (ResourceLoader.spriteRendererForDownloadedImg) {
            ResourceLoader.spriteRendererForDownloadedImg.sprite = ResourceLoader.IndividualImage;
        }

        string[] strArr = ResourceLoader.imageName.Split ('/');
        string nm = strArr [strArr.Length - 1];

        string[] strArr2 = nm.Split ('.');
        string sptName = strArr2 [0];
        ResourceLoader.IndividualImage.name  = sptName;
		Debug.Log("IndividualImage.name:::::::::::::::" + ResourceLoader.IndividualImage.name);
        yield return true;

    }
    /// <summary>
    /// Shows the not-enough-coins popup with the balance and MainMenuScript.coinAmount as the
    /// price, in the current language with English as the fallback. The German branch also writes
    /// the message into lockedScoreTxt.
    /// </summary>
    public void showPurchaseCoinPopup()
    {
        PurchaseCoinPopup.SetActive(true);
        if (RALVENIXGameConstants.currentLanguage == 1)
        {
            PurchaseCoinText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\n" +
            " Cet article coûte "
            + MainMenuScript.coinAmount + " pièces. On dirait que vous n'en avez pas assez!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 0)
        {
            PurchaseCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins. \n" +
            "This item costs "
            + MainMenuScript.coinAmount + " coins." +
            " Looks like you don't have enough!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 5)
        {
            UnityEngine.UI.Text toChange2 = this.PurchaseCoinText;
            string key = "Du hast " + RALVENIXGameConstants.coinBalance + " coins. \n" +
            "Dieses Kleidungsstück kostet  "
            + MainMenuScript.coinAmount + " Münzen. " +
            "Es sieht so aus, als ob deine Münzen nicht reichen!";
            this.lockedScoreTxt.text = key;
            toChange2.text = key;
        }
        else if (RALVENIXGameConstants.currentLanguage == 2)
        {
            PurchaseCoinText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\n" +
            " Questo oggetto costa "
            + MainMenuScript.coinAmount + " monete." +
            " Sembra che tu non ne abbia abbastanza!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 3)
        {
            PurchaseCoinText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n" +
            " Este objeto cuesta "
            + MainMenuScript.coinAmount + " monedas." +
            " ¡Parece que no tienes suficientes!";
        }
        else if (RALVENIXGameConstants.currentLanguage == 4)
        {
            PurchaseCoinText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\n" +
            " Este item custa "
            + MainMenuScript.coinAmount + " moedas." +
            " Parece que você não tem o suficiente!";
        }
        else
        {
            PurchaseCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\n" +
            " This item costs "
            + MainMenuScript.coinAmount + " coins." +
            " Looks like you don't have enough!";
        }

    }
}
