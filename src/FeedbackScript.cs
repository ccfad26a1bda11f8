/*
 * Runs a feedback form with a text field and age and gender dropdowns, posted as a WWWForm to
 * GameData.feedbackURL. Each edit to the text starts secondCheck, which enables Submit only when
 * the text holds a character other than a space. feedback posts at most once per opening, guarded
 * by sent. startupdating shows a toast with the result and then calls Close, which resets the
 * fields, plays the out animation and deactivates the panel after 0.4 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine.UI;


public class FeedbackScript : MonoBehaviour {
	

	public InputField feedbackText;
    public Button submit;

    public Text txtAge;
    public Text txtGender;

    [SerializeField]
    public Dropdown gender;
    [SerializeField]
    public Dropdown age;

    /// <summary>
    /// Set when a send starts; it blocks a second submit and the Later event until Close clears it.
    /// </summary>
    private bool sent;

	// Use this for initialization

	public void Start () {

        gender.value = 0;
        age.value = 0;
        submit.interactable = false;

        // Both dropdowns start at index 0, which GetAge and GetGender map to NONE and X.
        txtGender.text = txtAge.text = "Choose";

        Debug.Log("txtGender:" + txtGender.text);
        Debug.Log("txtAge:" + txtAge.text);

    }
	
	public void feedback()
    {

        if (!sent)
        {
            GAHelper.LogEvent("Feedback - Submit","Tap");
            if (EventHandler.NetworkAvailable(true))
            {
                sendfeedback(feedbackText.text, "fashion_diva_android");

            }
        }
	}

    public void Close()
    {
        if (!sent) {
            GAHelper.LogEvent("Feedback - Later", "Tap");
        }

        Debug.Log("GetAge():" + GetAge() +  "GetGender:" + GetGender());


        txtGender.text = txtAge.text = "Choose";
        gender.value = age.value = 0;
        // The panel is deactivated later by CloseFeedback, which waits 0.4 seconds so the
        // animation can play.
        GetComponent<Animator>().Play("StorePanelOut");

        StartCoroutine(CloseFeedback());


        // Cleared so that the next opening of the form can send again.
        sent = false;
        
        
    }

    void OnEnable()
    {
        Debug.Log("*******************:");
        feedbackText.text = string.Empty;
        submit.interactable = false;
    }

    IEnumerator CloseFeedback()
    {
        yield return new WaitForSeconds(0.4f);
        feedbackText.text = string.Empty;
        gameObject.SetActive(false);
    }

    public void textFieldUpdation(){

        StartCoroutine(secondCheck());
    }

    IEnumerator secondCheck(){

        Debug.Log("DKKSKSKKSSSSSSSSSSSSSSSSSSSSSSS");

        yield return new WaitForSeconds(0.05f);

        bool hasOneKey = false;

        char[] charErase = feedbackText.text.ToCharArray();

        if (feedbackText.text != null)
        {

            submit.interactable = true;

            // Only the space character counts as blank: an empty string or "   " turns Submit off,
            // while " a" or a tab turns it on.
            for (int index = 0; index < charErase.Length; index++)
            {

                char erasechar = charErase[index];

                if (erasechar != ' ')
                {

                    hasOneKey = true;
                }
            }
        }

        else
        {
            submit.interactable = true;
        }


        if (hasOneKey)
        {
            submit.interactable = true;
        }
        else
        {
            submit.interactable = false;
        }
    }

    public void handlePanelVisibility(GameObject panel)
    {
        if (panel.activeSelf)
        {
            panel.SetActive(false);
        }
        else
        {
            panel.SetActive(true);
        }
    }

    public void valueSelected()
    {
        Debug.Log("Value changed:");

        Debug.Log("GenderL:" + gender.value);
    }

    public void handlePanel(GameObject panel)
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// Builds the POST body and hands the WWW to startupdating, which waits for the request to
    /// finish.
    /// </summary>
    public void sendfeedback(string feedback, string gameid)
    {

        WWWForm form = new WWWForm();

        form.AddField("email_id", "---");

        form.AddField("game_id", gameid);
        form.AddField("feedback", feedback);
        form.AddField("age_group", GetAge());
        form.AddField("gender", GetGender());
        form.AddField("v", IntroductionUI.versionNum);
        form.AddField("device", SystemInfo.deviceModel);
        form.AddField("osv", "android");

        WWW www = new WWW(GameData.feedbackURL, form);

        StartCoroutine(startupdating(www));
    }
   

    /// <summary>
    /// Maps the dropdown index to an age group: 1 gives Below13, 2 gives 13-17, 3 gives 17-21 and 4
    /// gives Above21; 0 or any other index gives NONE.
    /// </summary>
    string GetAge()
    {
        if (age.value == 1)
        {
            return "Below13";
        }

        else if (age.value == 2)
        {
            return  "13-17";

        }
        else if (age.value == 3)
        {
            return "17-21";
        }

        else if (age.value == 4)
        {
            return "Above21";

        }

        return "NONE";
       
    }


    /// <summary>
    /// Index 1 gives F, 2 gives M, and any other index, including the initial 0, gives X.
    /// </summary>
    string GetGender()
    {
        if (gender.value == 1)
        {
            return "F";

        }

        else if (gender.value == 2)
        {
            return "M";
        }

        return "X";
    }
	


	IEnumerator startupdating (WWW www)
	{

        // Sending pop-up shows until it is sent.
        EtceteraAndroid.showToast("Sending...",true);
        // Set before the request finishes, so taps during the wait do not post again.
        sent = true;

		// Yielding the WWW suspends the coroutine until the request completes; an error of null
		// means success.
		yield return www;
        
        Debug.Log("www.error:" + www.error);
        if (www.error == null)
        {

            EtceteraAndroid.showToast("Thanks for the feedback!", true);

        }

		else {

            EtceteraAndroid.showToast("There was an error sending your feedback. Please try again soon!", true);

        }

        // Close runs after both success and error, so a failed send also dismisses the form and
        // clears sent.
        Close();

    }
}
