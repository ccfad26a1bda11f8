using System.Collections;
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;

// Persistent singleton that downloads the promotion and upsell images of PromotionsManager's
// sequences and caches them under persistentDataPath, where the screens read them back.
public class PromoCaching : MonoBehaviour
{
	public static PromoCaching promo = null;
	public static bool promoLoaded = false;
	public static bool upsellLoaded = false;

	// Upsell entry key and the file each image is cached in, as upsellStoreImg_<n>.upsell.
	static readonly string[,] upsellImages = {
		{ "creative_url", "upsellStoreImg_" },
		{ "offer_button_url", "upsellofferbuttonImg_" },
		{ "ingame_offer_button_url", "upsellIngameofferbuttonImg_" },
		{ "yoyo_url", "upsellYoYoImg_" }
	};

	void Awake()
	{
		if (promo == null)
		{
			DontDestroyOnLoad(gameObject);
			promo = this;
		}
		else if (promo != this)
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		StartCoroutine(FetchPromoImages());
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelLoaded;
	}

	// Runs again on every scene load, so sequences changed by Remote Config are picked up; only
	// images whose URL changed are downloaded again.
	private void OnLevelLoaded(Scene s, LoadSceneMode mode)
	{
		StartCoroutine(FetchPromoImages());
	}

	IEnumerator FetchPromoImages()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
			yield break;
		JSONNode promotions = string.IsNullOrEmpty(PromotionsManager.PromotionSequenceData) ? null : JSON.Parse(PromotionsManager.PromotionSequenceData);
		for (int i = 1; promotions != null && i <= promotions.Count; i++)
		{
			yield return StartCoroutine(CacheImage(promotions[i.ToString()]["creative_url"], "promoImg_" + i + ".promo"));
			promoLoaded |= File.Exists(Application.persistentDataPath + "/promoImg_" + i + ".promo");
		}
		JSONNode upsells = string.IsNullOrEmpty(PromotionsManager.UpsellIAPData) ? null : JSON.Parse(PromotionsManager.UpsellIAPData);
		for (int i = 1; upsells != null && i <= upsells.Count; i++)
		{
			for (int k = 0; k < upsellImages.GetLength(0); k++)
			{
				string file = upsellImages[k, 1] + i + ".upsell";
				yield return StartCoroutine(CacheImage(upsells[i.ToString()][upsellImages[k, 0]], file));
				upsellLoaded |= File.Exists(Application.persistentDataPath + "/" + file);
			}
		}
	}

	IEnumerator CacheImage(string url, string file)
	{
		string path = Application.persistentDataPath + "/" + file;
		if (string.IsNullOrEmpty(url) || (PlayerPrefs.GetString("promo_url_" + file) == url && File.Exists(path)))
			yield break;
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("PromoCaching " + url + ": " + www.error);
			yield break;
		}
		File.WriteAllBytes(path, www.bytes);
		PlayerPrefs.SetString("promo_url_" + file, url);
	}
}
