/*
 * Shows one cached promo image in this object's RawImage and opens its stored click URL when
 * tapped. Each showYoYo call reads a rotating index from PlayerPrefs, loads the file
 * YoyoImageCache saved for that index, then advances the index. The object is hidden when no promo
 * was loaded, the file is missing or the network is unavailable.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class YoyoHeadImage : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; true while the app has lost focus, and OpenURL skips its analytics
	/// events while it is set.
	/// </summary>
	private static bool isactive;

	public GameObject yoyoObject;

	private RawImage yoyoImage;

	private void Start()
	{
		showYoYo();
	}

	public void showYoYo()
	{
		if (YoyoImageCache.yoyoLoaded)
		{
			int index = PlayerPrefs.GetInt("currentyoyocount", 0);
			// Wraps past the last stored promo, e.g. yoyoCount 3 with a saved index of 3 gives
			// index 0.
			if (index > PlayerPrefs.GetInt("yoyoCount", 0) - 1)
			{
				index = 0;
			}
			YoyoImageCache.clickURL = PlayerPrefs.GetString("yoyo_click_url" + index);
			print("YoyoImageCache.clickURL:" + YoyoImageCache.clickURL);
			GameData.yoyoName = PlayerPrefs.GetString("yoyo_campaign" + index);
			// Reads the file written by YoyoImageCache.fetchDynamicYoyo. An index whose image did
			// not download has no file; it is skipped and the promo hidden.
			string yoyoPath = Application.persistentDataPath + "/yoyoImg_" + index + ".yoyo";
			if (!File.Exists(yoyoPath))
			{
				PlayerPrefs.SetInt("currentyoyocount", index + 1);
				base.gameObject.SetActive(value: false);
				return;
			}
			byte[] data = File.ReadAllBytes(yoyoPath);
			// LoadImage replaces the texture size with the image's own, so 250 by 250 is only a
			// starting size.
			Texture2D texture2D = new Texture2D(250, 250);
			texture2D.LoadImage(data);
			yoyoImage = base.gameObject.GetComponent<RawImage>();
			if (texture2D != null)
			{
				yoyoImage.texture = texture2D;
			}
			index++;
			PlayerPrefs.SetInt("currentyoyocount", index);
		}
		else
		{
			yoyoImage = base.gameObject.GetComponent<RawImage>();
			yoyoImage.gameObject.SetActive(value: false);
		}
		// Runs after either branch, so a loaded promo is still hidden when the network check
		// fails.
		if (!EventHandler.NetworkAvailable(false))
		{
			yoyoImage = base.gameObject.GetComponent<RawImage>();
			yoyoImage.gameObject.SetActive(value: false);
		}
	}

	public void OpenURL()
	{
		print("GameData.yoyoName:" + GameData.yoyoName);
		print("GameData.YoyoImageCache:" + YoyoImageCache.clickURL);
		if (!isactive)
		{
			GAHelper.LogEvent("Promo Clicked", "Image URL", YoyoImageCache.yoyoImageURL, 1L);
			GAHelper.LogEvent("Promo Clicked", "Last Unlocked Level", "Theme " + LevelData.themeNumber + ":" + LevelData.levelNumber, 1L);
		}
		if (EventHandler.NetworkAvailable(true))
		{
			Application.OpenURL(YoyoImageCache.clickURL);
		}
	}

	private void OnEnable()
	{
		isactive = false;
	}

	private void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			isactive = true;
		}
		else
		{
			isactive = false;
		}
	}
}
