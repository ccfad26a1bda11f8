/*
 * Fills a level's intro screen from static LevelData and GameData values: localization keys, judge
 * icon, level-number sprite, girl count, time per model and theme list. Awake picks the normal
 * theme text key before Start runs. Start then swaps to the challenge panel on every third level
 * outside themes 7 to 10, or to fashion-show titles on other multiples of 5. Both special layouts
 * take keys from per-theme counters that may be reloaded from PlayerPrefsX.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WelcomeScript : MonoBehaviour
{
	public Text welcomeText;

	public Text noOfGirls;

	public Text noOfGirlsChallenge;

	public Text timePerModel;

	public Text themesTitle;

	public Text themesTitle2;

	public Text challengeTitle;

	public Text themeName;

	public Text themeDescription;

	public Text themes;

	public Text NormThemeText;

	public Sprite[] levelNos;

	public Sprite[] levelNosChallenge;

	public GameObject panel;

	public GameObject ChallengePanel;

	public Image levelNo;

	public Image judgeLogo;

	public Image levelNoChallenge;

	public Image judgeLogoChallenge;

	private void Awake()
	{
		Debug.Log("(LevelData.levelNumber % 3 == 0 || LevelData.levelNumber % 5 == 0):" + (LevelData.levelNumber % 3 == 0 || LevelData.levelNumber % 5 == 0));
		// Sets the theme text key only when the level is not a multiple of 3 or 5, when the
		// theme is 9 or 10, or when the theme is 7 or 8 and the level is not a multiple of 5.
		// Level 7 of theme 2 gets key levelIntroText[6][1] + "7_".
		if ((LevelData.levelNumber % 3 != 0 && LevelData.levelNumber % 5 != 0) || (LevelData.themeNumber == 9 || LevelData.themeNumber == 10) || ((LevelData.themeNumber == 7 || LevelData.themeNumber == 8) && LevelData.levelNumber % 5 != 0))
		{
			NormThemeText.GetComponent<TextLocalize>().key = GameData.levelIntroText[6][LevelData.themeNumber - 1] + LevelData.levelNumber + "_";
		}
	}

	private void Start()
	{
		// Hidden by default; only the every-third-level branch below shows it again and hides the
		// regular panel.
		ChallengePanel.SetActive(value: false);
		// Both panels share one judge icon chosen by theme, e.g. theme 4 loads
		// JudgeIcon/description-4.
		Sprite sprite = Resources.Load<Sprite>("JudgeIcon/description-" + LevelData.themeNumber);
		judgeLogoChallenge.sprite = judgeLogo.sprite = sprite;
		// Both indexes are one-based numbers minus one, so level 3 of theme 2 reads
		// levelIntroText[1][2].
		welcomeText.GetComponent<TextLocalize>().key = GameData.levelIntroText[LevelData.themeNumber - 1][LevelData.levelNumber - 1];
		sprite = levelNos[LevelData.levelNumber - 1];
		levelNo.sprite = sprite;
		levelNoChallenge.sprite = sprite;
		levelNo.preserveAspect = levelNoChallenge.preserveAspect = true;
		noOfGirls.text = noOfGirlsChallenge.text = LevelData.maxGirls.ToString();
		// Only theme 1, level 1 shows the infinite text; any other level shows LevelData.time plus
		// "s", e.g. 45 becomes 45s.
		if (LevelData.levelNumber == 1 && LevelData.themeNumber == 1)
		{
			timePerModel.text = GameData.infinite_text;
		}
		else
		{
			timePerModel.text = LevelData.time + "s";
		}
		challengeTitle.gameObject.SetActive(value: false);
		themeName.gameObject.SetActive(value: false);
		themeDescription.gameObject.SetActive(value: false);
		// A single-theme level keeps themesTitle and shows NormThemeText; a level with several
		// themes uses themesTitle2 instead.
		if (LevelData.getLevelThemes().Length == 1)
		{
			themesTitle2.gameObject.SetActive(value: false);
			NormThemeText.gameObject.SetActive(value: true);
		}
		else
		{
			themesTitle.gameObject.SetActive(value: false);
			NormThemeText.gameObject.SetActive(value: false);
		}
		// Joins at most three theme names with " +\n"; for themes {2, 5} this gives themeNames[1]
		// + " +\n" + themeNames[4].
		themes.text = GameData.themeNames[LevelData.getLevelThemes()[0] - 1] + ((LevelData.getLevelThemes().Length > 1) ? (" +\n" + GameData.themeNames[LevelData.getLevelThemes()[1] - 1] + ((LevelData.getLevelThemes().Length <= 2) ? string.Empty : (" +\n" + GameData.themeNames[LevelData.getLevelThemes()[2] - 1]))) : string.Empty);
		// A level that is a multiple of both 3 and 5, such as 15, takes this branch unless the
		// theme is 7 to 10, where it falls to the fashion-show branch.
		if (LevelData.levelNumber % 3 == 0 && LevelData.themeNumber != 7 && LevelData.themeNumber != 8 && LevelData.themeNumber != 9 && LevelData.themeNumber != 10)
		{
			ChallengePanel.SetActive(value: true);
			panel.SetActive(value: false);
			// A stored array of length one or less leaves GameData.NormalLevelCount as it is.
			if (PlayerPrefsX.GetIntArray("NormalLevelCount", 0, 1).Length > 1)
			{
				GameData.NormalLevelCount = PlayerPrefsX.GetIntArray("NormalLevelCount", 0, 1);
			}
			themesTitle2.gameObject.SetActive(value: false);
			themesTitle.gameObject.SetActive(value: false);
			themes.gameObject.SetActive(value: false);
			challengeTitle.gameObject.SetActive(value: true);
			themeName.gameObject.SetActive(value: true);
			themeDescription.gameObject.SetActive(value: true);
			// The key joins the zero-based theme index and that theme's counter, e.g. theme 3 with
			// counter 2 gives NORMAL_LEVEL_NAME_2_2; the description key below uses the same pair.
			themeName.GetComponent<TextLocalize>().key = "NORMAL_LEVEL_NAME_" + (LevelData.themeNumber - 1) + "_" + GameData.NormalLevelCount[LevelData.themeNumber - 1];
			GameData.GATheme_Key = themeName.GetComponent<TextLocalize>().key;
			GAHelper.LogEvent(GameData.GATheme_Key + "- Start", "Tap");
			themeDescription.GetComponent<TextLocalize>().key = "NORMAL_LEVEL_TEXT_" + (LevelData.themeNumber - 1) + "_" + GameData.NormalLevelCount[LevelData.themeNumber - 1];
		}
		else if (LevelData.levelNumber % 5 == 0)
		{
			// Unlike the challenge branch, this one keeps the regular panel active and logs no
			// analytics event; the same length test guards the fashionShowCount reload.
			if (PlayerPrefsX.GetIntArray("fashionShowCount", 0, 1).Length > 1)
			{
				GameData.fashionShowCount = PlayerPrefsX.GetIntArray("fashionShowCount", 0, 1);
			}
			themesTitle2.gameObject.SetActive(value: false);
			themesTitle.gameObject.SetActive(value: false);
			themes.gameObject.SetActive(value: false);
			challengeTitle.gameObject.SetActive(value: true);
			themeName.gameObject.SetActive(value: true);
			themeDescription.gameObject.SetActive(value: true);
			themeName.GetComponent<TextLocalize>().key = "FASHION_LEVEL_NAME_" + (LevelData.themeNumber - 1) + "_" + GameData.fashionShowCount[LevelData.themeNumber - 1];
			GameData.GATheme_Key = themeName.GetComponent<TextLocalize>().key;
			Debug.Log("themeName.GetComponent<TextLocalize> ().key:" + themeName.GetComponent<TextLocalize>().key);
			themeDescription.GetComponent<TextLocalize>().key = "FASHION_LEVEL_TEXT_" + (LevelData.themeNumber - 1) + "_" + GameData.fashionShowCount[LevelData.themeNumber - 1];
		}
	}
}
