/*
 * Fills one saved-look entry on a profile page with a background sprite, a theme title, a score, a
 * model portrait and a crown that shows only when the won flag reads "true" in any letter case.
 * Offline entries take their background, localized event key and score from the
 * underscore-separated file name at the end of the profile path. Online entries take them from the
 * arguments and load the background from the local online_images/bg cache. Tapping an entry passes
 * it to ProfilePage's shared state and opens the share panel, with its buttons laid out by mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CreationScript : MonoBehaviour
{
	public Image bgImage;

	public Image modelImage;

	public Image crownImage;

	public Text eventNameText;

	public Text eventNameTextMultiplayer;

	public Text scoreText;

	public Text eventNameHeaderText;

	public Text eventNameHeaderMultiplayer;

	public GameObject headerPatch;

	private RectTransform btnShareRectTransform;

	private void Start()
	{
		// Cached once here, because openFullScreenView moves this button and needs Start to have
		// run first.
		this.btnShareRectTransform = ProfilePage.instance.btnShare.GetComponent<RectTransform>();
	}

	private void Update()
	{
	}

	public void init(string profileLocation, string themeName, string score, string bgURL, string isWon)
	{
        // Only the last path segment names the cached file, so "a/b/c.png" is read as
        // online_images/bg/c.png.
        var fileNames = bgURL.Split('/');
        bgImage.sprite = LoadPNG(Application.persistentDataPath + "/online_images/bg/" + fileNames[fileNames.Length - 1]);
        eventNameText.gameObject.SetActive(false);
		eventNameHeaderText.gameObject.SetActive(false);
		this.eventNameTextMultiplayer.text = themeName;
		this.eventNameHeaderMultiplayer.text = themeName;
		this.scoreText.text = score;
        this.modelImage.sprite = ResourceLoader.loadProfile(profileLocation);
        // Lower-casing makes "True" and "TRUE" count as won, and any other text hides the crown.
        if (isWon.ToLower() == "true")
        {
			this.crownImage.gameObject.SetActive(true);
		}
        else
        {
			this.crownImage.gameObject.SetActive(false);
		}
	}

	public void initObject(string profileLocation, string themeName, string score, string bgURL, string isWon)
	{
		DateTime now = DateTime.Now;
		string[] pathParts = profileLocation.Split(new char[]
		{
			'/'
		});
		// For a profile path ending in "look_3_8", nameParts is {"look","3","8"}: index 1 is the
		// event number and index 2 is the score.
		string[] nameParts = (pathParts[pathParts.Length - 1]).Split(new char[]
		{
			'_'
		});
		if (ProfilePage.instance.currentMode == "offline")
		{
			// A name with too few parts or a non-numeric event throws here, and the empty catch
			// keeps every step that already ran, so the entry can be left half updated.
			try
			{
				// The background number is one above the event number, so event 3 loads
				// backgrounds_4.jpg.
				bgImage.sprite = ResourceLoader.LoadJPG("BGS/backgrounds_" + (1 + int.Parse(nameParts[1])) + ".jpg");
				this.eventNameHeaderMultiplayer.gameObject.SetActive(false);
				this.eventNameTextMultiplayer.gameObject.SetActive(false);
				this.eventNameText.GetComponent<TextLocalize>().key = "eventname_" + nameParts[1];
				this.eventNameHeaderText.GetComponent<TextLocalize>().key = "eventname_" + nameParts[1];
				this.scoreText.text = "Score: " + nameParts[2];
			}
			catch
			{
			}
		}
        else
        {
			var fileNames = bgURL.Split('/');
			bgImage.sprite = LoadPNG(Application.persistentDataPath + "/online_images/bg/" + fileNames[fileNames.Length - 1]);
			eventNameText.gameObject.SetActive(false);
			eventNameHeaderText.gameObject.SetActive(false);
			this.eventNameTextMultiplayer.text = themeName;
			this.eventNameHeaderMultiplayer.text = themeName;
			this.scoreText.text = score;
		}
        if (isWon.ToLower() == "true")
        {
			this.crownImage.gameObject.SetActive(true);
		}
        else
        {
			this.crownImage.gameObject.SetActive(false);
		}
		// The portrait loads in both modes, after the mode-specific fields are set.
		this.modelImage.sprite = ResourceLoader.loadProfile(profileLocation);
	}

	/// <summary>
	/// Builds an RGBA32 sprite without mipmaps and with clamped wrapping from a file on disk.
	/// </summary>
	public Sprite LoadPNG(string filePath)
	{
		Sprite result = SpriteXT.CreateSprite(filePath, TextureFormat.RGBA32, false, TextureWrapMode.Clamp);
		return result;
	}

	public void openFullScreenView()
	{
		ProfilePage.currentSelected = base.gameObject;
		// The shared panel shows the score text with "/10" appended, so offline it reads "Score:
		// 8/10".
		ProfilePage.instance.styleDiarySharePanelScore.text = scoreText.text + "/10";
		int singlePlayerLevelToReplay;

		try
		{
			// The GameObject's name is read as the level number, and a name that is not a number
			// falls back to level 1.
			singlePlayerLevelToReplay = int.Parse(name);
		}
		catch
		{
			singlePlayerLevelToReplay = 1;
		}
		// Online entries store -1 instead of a level, and their replay and designs buttons are
		// hidden below.
		ProfilePage.instance.singlePlayerLevelToReplay = ((!(ProfilePage.instance.currentMode == "offline")) ? (-1) : singlePlayerLevelToReplay);
		ProfilePage.instance.btnReplay.gameObject.SetActive(ProfilePage.instance.currentMode == "offline");
		ProfilePage.instance.btnDesigns.gameObject.SetActive(ProfilePage.instance.currentMode == "offline");
		// With replay and designs hidden online, the share button is centred at x 0; offline it
		// moves left beside them.
		this.btnShareRectTransform.anchoredPosition = ((!(ProfilePage.instance.currentMode == "offline")) ? new Vector2(0f, 149f) : new Vector2(-193.7f, 149f));
		ProfilePage.instance.showShareOption();
	}
}
