/*
 * Downloads a list of promotional images described by a JSON feed and caches each one as a PNG
 * file under the persistent data path, with its URLs kept in PlayerPrefs. It then cycles through
 * the cached files on a RawImage. One instance is kept across scenes and reruns the download at
 * start and after every scene load. showYoYo reads only the files and PlayerPrefs keys that the
 * download writes, and it shows nothing until yoyoLoaded has been set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Prime31;
using UnityEngine.SceneManagement;

public class RALVENIXYoYocaching : MonoBehaviour
{
	//using singleton design pattern
	public static RALVENIXYoYocaching yoyo = null;

	//to show yoyo image in canvas
	public RawImage yoyoImage;
	/// <summary>
	/// Holds at most one entry at a time: each successful download clears it before adding the new
	/// PNG bytes, which are then written to disk.
	/// </summary>
	Dictionary<int, byte[]> savedYoYos = new Dictionary<int, byte[]>();

	//flag for i want to display yoyo
	public static bool yoyoLoaded = false;
	public static string yoyoClickURL;

	// Use this for initialization
	void Awake()
	{
		// The first instance becomes the shared one and survives scene changes; any later copy,
		// for example from reloading the scene that contains it, destroys itself.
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

	void Start()
	{
		StartCoroutine("FatchDynamicyoyo");

	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	private void OnLevelLoaded(Scene s, LoadSceneMode mode)
	{

		CheckForYoYo();
	}

	public void CheckForYoYo()
	{
		StartCoroutine("FatchDynamicyoyo");
	}

	IEnumerator FatchDynamicyoyo()
	{


		while (!Caching.ready)
		{
			yield return null;
		}


		if (Application.internetReachability!=NetworkReachability.NotReachable)
		{
			
			WWW req = new WWW(RALVENIXGameConstants.interstitialLink);
			yield return req; 
			if (req.error == null)
			{
				
				Hashtable reqData = (Hashtable)MiniJSON.jsonDecode(req.text);
				Hashtable result = reqData["result"] as Hashtable;
				if (result != null)
				{

					Hashtable yoyo = result["ingame_multi_promo"] as Hashtable;

					if (yoyo != null)
					{
						// Feed entries are keyed "1" to "N", while PlayerPrefs keys and file names
						// use the 0-based loop index, so entry "1" is stored as index 0.
						for (int i = 0; i < yoyo.Count;i++)
						{
							Hashtable yoyo_ = yoyo[(i+1).ToString()] as Hashtable;


							// An image is downloaded only when its URL differs from the one saved
							// for that index; an unchanged entry just marks promos as loaded and
							// keeps the cached file.
							if (yoyo_ != null && (PlayerPrefs.GetString("yoyo_image_url"+i)) != yoyo_["image_url"].ToString())
							{
								PlayerPrefs.SetString("yoyoimageurl", yoyo_["image_url"].ToString());
								WWW www_yoyoImage = new WWW(yoyo_["image_url"].ToString());
								yield return www_yoyoImage;

								WWW www_yoyoClickurl = new WWW(yoyo_["click_url"].ToString());
								yield return www_yoyoClickurl;
								// On an image error nothing is saved for this index, and the loop
								// moves on to the next entry.
								if (!string.IsNullOrEmpty(www_yoyoImage.error))
								{
									Debug.LogError("www_yoyoImage error: " + www_yoyoImage.error);
									yield return null;
								}
								else
								{
									yoyoLoaded = true;

									PlayerPrefs.SetInt("yoyoCount", yoyo.Count);
									PlayerPrefs.SetString("yoyo_image_url" + i, yoyo_["image_url"].ToString());
									PlayerPrefs.SetString("yoyo_click_url" + i, yoyo_["click_url"].ToString());

									savedYoYos.Clear();
									savedYoYos.Add(i, www_yoyoImage.texture.EncodeToPNG());
									// Files are named yoyoImg_<index>.yoyo, the same path showYoYo
									// builds to read them back.
									File.WriteAllBytes(Application.persistentDataPath + "/yoyoImg_" + i.ToString() + ".yoyo", savedYoYos[i]);

								}
							}
							else
							{
								yoyoLoaded = true;
							}

						}
					}
				}
			}
			else
			{
				Debug.LogError(req.error);
			}
		}
	}


	public void showYoYo()
	{

		if (yoyoLoaded==true)
		{

			
			// The index wraps to 0 once it passes the last saved entry: with yoyoCount 3 it shows
			// 0, 1, 2, then 3 > 2 resets it to 0.
			int currentyoyocount = PlayerPrefs.GetInt("currentyoyocount",0);

			if (currentyoyocount>(PlayerPrefs.GetInt("yoyoCount",0)-1))
			{
				currentyoyocount = 0;
			}

			string yoyoPath = Application.persistentDataPath + "/yoyoImg_" + currentyoyocount.ToString() + ".yoyo";
			// A missing file is skipped by advancing the index without changing the image, so the
			// next call tries the following entry.
			if (!File.Exists(yoyoPath))
			{
				PlayerPrefs.SetInt("currentyoyocount", currentyoyocount + 1);
				return;
			}
			byte[] dataByte = File.ReadAllBytes(yoyoPath);

			// The 1x1 texture is only a starting size; LoadImage resizes it to the decoded PNG.
			var tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			tex.LoadImage(dataByte);

			yoyoImage.texture = tex as Texture;

			currentyoyocount++;
			PlayerPrefs.SetInt("currentyoyocount",currentyoyocount);
		}
	}


}
