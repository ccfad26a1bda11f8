/*
 * Keeps one persistent instance that fetches a JSON list under the ingame_multi_promo key, saves
 * each entry's image as a PNG file in persistentDataPath and its URLs in PlayerPrefs, and later
 * shows the saved images in turn in a RawImage. Fetching runs at Start and after every scene load.
 * showYoYo reads only what earlier fetches stored, so the two share PlayerPrefs keys and file
 * names by slot index.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

public class YoYocaching : MonoBehaviour
{
    /// <summary>
    /// The singleton is set by the first Awake.
    /// </summary>
    public static YoYocaching yoyo;
    private Dictionary<int, byte[]> savedYoYos = new Dictionary<int, byte[]>();
    public string currentURL = string.Empty;
    public string currentImageURL = string.Empty;
    public string currentGameName = string.Empty;
    public RawImage yoyoImage;
    /// <summary>
    /// Set when any entry is saved or already matches its stored image URL; it is never cleared
    /// here.
    /// </summary>
    public static bool yoyoLoaded = false;
    void Awake()
    {

        // The first instance survives scene loads and becomes yoyo, and any later copy destroys
        // its own GameObject.
        if (yoyo == null)
        {
            DontDestroyOnLoad(gameObject);
            yoyo = this;

        }
        else if (yoyo != this)
        {
            Destroy(gameObject);
        }

    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FetchDynamicyoyo());
    }

    void OnLevelWasLoaded()
    {
        CheckForYoYo();
    }
    public void CheckForYoYo()
    {
        StartCoroutine(FetchDynamicyoyo());
    }
    IEnumerator FetchDynamicyoyo()
    {
        while (!Caching.ready)
            yield return null;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WWW req = new WWW(RALVENIXGameConstants.interstitialLink);
            yield return req;

            if (req.error == null)
            {
                // This is a direct cast, so a response whose root is not a JSON object throws here
                // and ends the coroutine.
                Hashtable reqData = (Hashtable)MiniJSON.jsonDecode(req.text);

                Hashtable result = reqData["result"] as Hashtable;

                if (result != null)
                {
                    Hashtable yoyo = result["ingame_multi_promo"] as Hashtable;
                    if (yoyo != null)
                    {
                        // JSON entries are keyed "1" to Count, while i, starting at 0, names the
                        // PlayerPrefs keys and the file. For example, with two entries, key "1"
                        // becomes slot 0 and "2" becomes slot 1.
                        for (int i = 0; i < yoyo.Count; i++)
                        {
                            Hashtable yoyo_ = yoyo[(i + 1).ToString()] as Hashtable;
                            // Only entries whose image URL differs from the one saved for that
                            // slot are downloaded again.
                            if (yoyo_ != null && PlayerPrefs.GetString("yoyo_image_url" + i) != yoyo_["image_url"].ToString())
                            {
                                Debug.Log("No error "+i);
                                Debug.Log("Image URL: " + yoyo_["image_url"].ToString());
                                Debug.Log("Click URL : " + yoyo_["click_url"].ToString());


                                WWW www_yoyoImage = new WWW(yoyo_["image_url"].ToString());

                                yield return www_yoyoImage;
                                WWW www_yoyoClickurl = new WWW(yoyo_["click_url"].ToString());

                                yield return www_yoyoClickurl;


                                // On an image error the slot's PlayerPrefs keys are left
                                // unchanged, so the next fetch retries that entry.
                                if (!string.IsNullOrEmpty(www_yoyoImage.error))

                                    yield return null;
                                else

                                {

                                    Debug.Log("www_yoyoImage " + www_yoyoImage.ToString());
                                    yoyoLoaded = true;
                                    // yoyoCount takes the full entry count even when other slots
                                    // failed, so showYoYo can meet slots with no file.
                                    PlayerPrefs.SetInt("yoyoCount", yoyo.Count);
                                    PlayerPrefs.SetString("yoyo_image_url" + i, yoyo_["image_url"].ToString());
                                    PlayerPrefs.SetString("yoyo_click_url" + i, yoyo_["click_url"].ToString());

                                    savedYoYos[i] = www_yoyoImage.texture.EncodeToPNG();
                                    File.WriteAllBytes(Application.persistentDataPath + "/yoyoImg_" + i + ".yoyo", savedYoYos[i]);

                                }

                            }
                            else
                            {
                                // Reached when the entry is missing or its image URL already
                                // matches the saved one.
                                yoyoLoaded = true;
                            }

                        }
                    }
                    else
                    {
                        Debug.Log("No Yoyo data");
                    }

                }

            }
            else
            {
                Debug.Log(req.error);
            }



        }



    }


    /// <summary>
    /// Shows the next saved image in img, advancing a rotating index kept in PlayerPrefs. For
    /// example, with yoyoCount 3 and currentyoyocount 3, the index wraps to 0, slot 0 is shown, and
    /// 1 is stored.
    /// </summary>
    public void showYoYo(RawImage img)
    {
        int currentyoyocount = PlayerPrefs.GetInt("currentyoyocount", 0);
        yoyoImage = img;

        // A slot with no saved file is skipped and the index moves on. When yoyoCount is 0 the slot
        // is still 0.
        if (currentyoyocount > PlayerPrefs.GetInt("yoyoCount", 0) - 1)
        {
            currentyoyocount = 0;


        }
        string yoyoPath = Application.persistentDataPath + "/yoyoImg_" + currentyoyocount + ".yoyo";
        if (!File.Exists(yoyoPath))
        {
            PlayerPrefs.SetInt("currentyoyocount", currentyoyocount + 1);
            return;
        }
        byte[] theBytes = File.ReadAllBytes(yoyoPath);
        currentURL = PlayerPrefs.GetString("yoyo_click_url" + currentyoyocount);
        currentImageURL = PlayerPrefs.GetString("yoyo_image_url" + currentyoyocount);

        // Ok, the image is converted to a Texture2D 
        Texture2D tex = new Texture2D(1, 1);
        // LoadImage resizes the 1x1 placeholder to the image's real size.
        tex.LoadImage(theBytes);


        yoyoImage.texture = tex;
        // The RawImage's GameObject needs an Animation component; otherwise GetComponent returns
        // null and Play throws.
        yoyoImage.GetComponent<Animation>().Play();
        currentyoyocount++;
        PlayerPrefs.SetInt("currentyoyocount", currentyoyocount);




    }




    // Update is called once per frame
    void Update()
    {

    }


}
