using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The level screen of the older game (GameObject "Level UI"): its panels, pause, popups and the end of the level.
public class LevelUI : MonoBehaviour
{
    public static int gamePlayNumber;
    public static bool wasEnergyDeclined, wasTimeDeclined;
    public GameObject picturePerfectPanel, judgesPanel, modelsPanel, endPanel, endPanel1, endPanel2, pauseScreen, tutorialPopup, popup, goToStorePopup, colorPopup, donePopup, wardrobe;
    public Button doneBtn;
    public TimerScript timer;
    // Index into GameData.popUpTexts of the popup shown: 0 extra time, 1 out of energy.
    public int popupType;
    public Girl girlToClothe = new Girl();
    public bool isWardrobeIn, levelLost, onFirstPanel1;
    public int starCount;

    void Start()
    {
        wasEnergyDeclined = wasTimeDeclined = false;
        tutorialPopup.SetActive(LevelData.fromTutorial);
        LevelData.fromTutorial = false;
    }

    public void WardrobeIn()
    {
        isWardrobeIn = true;
        wardrobe.SetActive(true);
    }

    public void updateDoneBtn()
    {
        doneBtn.interactable = girlToClothe.clothes.Any(c => c.element != -1);
    }

    public void _closeDonePopUp()
    {
        donePopup.SetActive(false);
    }

    public void Pause()
    {
        pauseScreen.SetActive(true);
        timer.PauseTimer();
        Time.timeScale = 0;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        pauseScreen.SetActive(false);
        timer.ResumeTimer();
    }

    public void TutorialSkip()
    {
        tutorialPopup.SetActive(false);
    }

    public void CloseColor()
    {
        GameData.storeSource = string.Empty;
        colorPopup.SetActive(false);
    }

    public void CloseInsufficientCoins()
    {
        goToStorePopup.SetActive(false);
    }

    // Time is up: the popup offers extra time.
    public void TimeUp()
    {
        popupType = 0;
        popup.SetActive(true);
    }

    // Turning down extra time or energy ends the level as lost.
    public void declinePopup()
    {
        if (popupType == 0) wasTimeDeclined = true; else wasEnergyDeclined = true;
        popup.SetActive(false);
        if (!endPanel.activeSelf)
        {
            levelLost = true;
            ShowEnd();
        }
    }

    public void HidePicturePerfect()
    {
        picturePerfectPanel.SetActive(false);
    }

    public void FashionStart()
    {
        judgesPanel.SetActive(false);
        timer.ResumeTimer();
    }

    // Judges the look out of 10: the share of the worn pieces that belong to the level's themes.
    public void Results()
    {
        int worn = girlToClothe.clothes.Count(c => c.element != -1);
        girlToClothe.score = worn == 0 ? 0 : Mathf.Round(10f * girlToClothe.clothes.Count(c => c.element != -1 && LevelData.getLevelThemes().Contains(c.theme)) / worn);
        modelsPanel.SetActive(false);
        judgesPanel.SetActive(true);
    }

    // Stars follow the judges' bands: 0 loses, 1-3 one star, 4-5 two, 6-7 three, 8-9 four, 10 five; the best is kept per level.
    public void Final()
    {
        int score = (int)girlToClothe.score;
        starCount = score == 0 ? 0 : score <= 3 ? 1 : score / 2;
        levelLost = starCount == 0;
        string key = "Stars" + LevelData.themeNumber + LevelData.levelNumber;
        if (starCount > PlayerPrefs.GetInt(key)) PlayerPrefs.SetInt(key, starCount);
        judgesPanel.SetActive(false);
        ShowEnd();
    }

    void ShowEnd()
    {
        onFirstPanel1 = true;
        endPanel1.SetActive(true);
        endPanel2.SetActive(false);
        endPanel.SetActive(true);
    }

    public void EndScreenNext()
    {
        onFirstPanel1 = false;
        endPanel1.SetActive(false);
        endPanel2.SetActive(true);
    }

    public void Home()
    {
        Time.timeScale = 1;
        GameData.homeTap = GameData.fromGame = true;
        PlayerPrefs.SetInt("from game", 1);
        Application.LoadLevel("LevelSelection");
    }
}
