using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

using System;


#if !UNITY_STANDALONE_OSX
using Prime31;
#endif




public class Feedback : MonoBehaviour {

    public static Feedback feedbackScript;
    public InputField feedbackText, emailText;
	public static bool isFeedbackOpen=false;
	public Button submitButton;
	bool hasOneKey = false;
	public Dropdown age, gender;
    public static string uploadurl = "http://feedback.example/feedback/submit";



    void Awake()
    {
        feedbackScript = this;
    }

    // Use this for initialization
    void Start()
    {
        gender.ClearOptions();
        List<Dropdown.OptionData> gOptions = new List<Dropdown.OptionData>();
        Dropdown.OptionData boy = new Dropdown.OptionData();
        boy.text = "Boy";

        Dropdown.OptionData girl = new Dropdown.OptionData();
        girl.text = "Girl";

        Dropdown.OptionData none = new Dropdown.OptionData();
        none.text = "<CHOOSE>";

        gender.transform.GetChild(0).GetComponent<Text>().text = "I am a";
        gOptions.Add(none);
        gOptions.Add(girl);
        gOptions.Add(boy);

        gender.value = 0;
        gender.AddOptions(gOptions);
        gender.RefreshShownValue();

        age.ClearOptions();
        List<Dropdown.OptionData> aOptions = new List<Dropdown.OptionData>();
        Dropdown.OptionData b = new Dropdown.OptionData();
        b.text = "Below 13";

        Dropdown.OptionData c = new Dropdown.OptionData();
        c.text = "13 - 16";

        Dropdown.OptionData d = new Dropdown.OptionData();
        d.text = "17 - 20";

        Dropdown.OptionData e = new Dropdown.OptionData();
        e.text = "Above 21";

        age.transform.GetChild(0).GetComponent<Text>().text = "My age group is";
        aOptions.Add(none);
        aOptions.Add(b);
        aOptions.Add(c);
        aOptions.Add(d);
        aOptions.Add(e);

        age.value = 0;
        age.AddOptions(aOptions);
        age.RefreshShownValue();
    }


    //For feedback at settings
    public void feedback()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
			sendfeedback(feedbackText.text,"ifs_android");
			age.value = 0;
			gender.value = 0;

        }
        else
        {
            EtceteraAndroid.showToast("No Internet Connection", false);
        }
    }

	void Update()
	{
		hasOneKey = false;
		char[] key = feedbackText.text.ToCharArray();
		
		if(feedbackText.text != null)
		{
			for(int i = 0; i < key.Length; i++)
			{
				if(key [i] != ' ')
					hasOneKey = true;
			}
			
		}
		
		
		if(hasOneKey)
			
		{submitButton.interactable = true;}
		
		else
			submitButton.interactable = false;
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Close();
		}

        
	}

    private String GetAge()
    {
        if (age.value == 1)
        {
            return "Below13";
        }
        else if (age.value == 2)
        {
            return "13-16";
        }
        else if (age.value == 3)
        {
            return "17-20";
        }
        else if (age.value == 4)
        {
            return "Above21";
        }
        return "NONE";
    }

    private String GetGender()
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

    public void sendfeedback(string feedback,string gameid)
    {
        WWWForm form = new WWWForm();
        form.AddField("game_id", gameid);
        form.AddField("feedback", feedback);
        form.AddField("age_group", this.GetAge());
        form.AddField("gender", this.GetGender());
        form.AddField("v", "2.4");
        form.AddField("device", SystemInfo.deviceModel);
        WWW www = new WWW(uploadurl, form);
        StartCoroutine(startupdating(www));
        Debug.Log("Ending Feedback");
    }

    IEnumerator startupdating(WWW www)
    {
        string sentGender = GetGender();
        string sentAge = GetAge();
        yield return www;


        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
            EtceteraAndroid.showToast("Your Feedback was submitted.", false);
            feedbackText.text = string.Empty;
            Close();
         
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
		GAHelper.LogEvent("Feedback - Submit","Gender", sentGender, 1);
		GAHelper.LogEvent("Feedback - Submit","Age", sentAge, 1);
    }

    public void Close()
    {
		
		GAHelper.LogEvent("Feedback - Later", "Tap on Submit Later");
        isFeedbackOpen=false;
    }



}
