/*
 * Runs the loading overlay. When the open-profile flag is set, it clears the flag, hides the
 * status texts and additively loads the Profile scene. Otherwise it shows a random tip, picks the
 * vote or winner text by main-menu screen, and then either changes scene or shows a cancel button.
 * Each frame it copies OnlineAPIHelper.progressVal into the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{
	public Slider progressBar;

	public Text loadingText;

	public Text voteText;

	public Text winnerText;

	public Text[] loadingTextAtr;

	public RectTransform loadindTxt;

    public GameObject cancelButton;

	private void Start()
	{
        if (RALVENIXGameConstants.openProfile)
        {
            loadingText.gameObject.SetActive(false);
            winnerText.gameObject.SetActive(false);
            voteText.gameObject.SetActive(false);
            // Cleared so the next loading screen takes the normal path.
            RALVENIXGameConstants.openProfile = false;
            loadindTxt.gameObject.SetActive(true);
            GameMethods.loadAdditive("Profile", string.Empty);
        } else
        {
            // The integer Random.Range excludes its maximum, so indices run 0 to 4 and
            // loadingTextAtr needs at least five entries, while the keys run loadingtext_1 to
            // loadingtext_5.
            this.loadingTextAtr[UnityEngine.Random.Range(0, 5)].gameObject.SetActive(true);
            this.loadingText.GetComponent<TextLocalize>().key = "loadingtext_" + UnityEngine.Random.Range(1, 6);
            if (MainMenuScript.MainMenuScreenNum == 3)
            {
                this.loadingText.gameObject.SetActive(false);
                this.winnerText.gameObject.SetActive(false);
                this.voteText.gameObject.SetActive(true);
            }
            else if (MainMenuScript.MainMenuScreenNum == 4)
            {
                this.loadingText.gameObject.SetActive(false);
                this.winnerText.gameObject.SetActive(true);
                this.voteText.gameObject.SetActive(false);
            }
            else
            {
                this.winnerText.gameObject.SetActive(false);
                this.voteText.gameObject.SetActive(false);
            }
            // Without the vote/win panel the events list loads at once; with it, the overlay stays
            // and offers cancel.
            if (!RALVENIXGameConstants.showVoteWinPanel)
            {
                GameMethods.changeScene("OnlineEventsLists", "MainMenu", "Scene");
            } else
            {
                cancelButton.SetActive(true);
            }
        }
    }

    public void HELLO()
    {

    }

    public void stopLoading()
    {
        // Resets the menu screen to 1, removes the additive Loading scene, clears the panel flag
        // and cancels the pending shared call.
        MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.unloadAdditive("Loading");
        RALVENIXGameConstants.showVoteWinPanel = false;
        OnlineAPIHelper.instance.cancelSHAREDCall();
    }

    private void Update()
    {
        // Set every frame, so the random key chosen in Start is replaced from the first Update on.
        loadingText.GetComponent<TextLocalize>().key = "winnerloading";
        this.progressBar.value = OnlineAPIHelper.progressVal;
    }
}
