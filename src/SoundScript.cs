/*
 * Keeps a button's image in step with the global sound flag: Start and OnEnable pick soundOn or
 * soundOff from RALVENIXGameConstants.isSoundOn, and toggleSound asks SoundManager for the
 * opposite state, then logs the tap and sets the sprite from the flag as read after that call.
 */
using UnityEngine;
using UnityEngine.UI;

//added to the sound manager
public class SoundScript : MonoBehaviour {	
    public Sprite soundOn, soundOff;
    Button btn;
    Image myImg;
    void Start()
    {
        btn = GetComponent<Button>();
        myImg = GetComponent<Image>();
        if (RALVENIXGameConstants.isSoundOn)
        {
            // GetComponent returns null when no Image sits on this object, so the sprite is only
            // set when one exists.
            if (myImg != null)
            {
                myImg.sprite = soundOn;
            }
        }

        else
        {
            if (myImg != null)
            {
                myImg.sprite = soundOff;
            }
        }

    }

    /// <summary>
    /// Runs on every re-enable, not just once like Start, so the icon catches any change to the
    /// flag made while this object was inactive.
    /// </summary>
    void OnEnable()
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            if (myImg != null)
            {
                myImg.sprite = soundOn;
            }
        }

        else
        {
            if (myImg != null)
            {
                myImg.sprite = soundOff;
            }
        }
    }

    public void toggleSound()
    {
        SoundManager.ToggleSound(!RALVENIXGameConstants.isSoundOn);
        if (RALVENIXGameConstants.isSoundOn)
        {
            GAHelper.LogEvent("Sound - ON","Tap");
            GAHelper.LogFireBaseEvent("music", "on", "1");
            myImg.sprite = soundOn;
        }

        else
        { 
            GAHelper.LogEvent("Sound - OFF","Tap");
            GAHelper.LogFireBaseEvent("music", "off", "1");
            myImg.sprite = soundOff;
        }
    }

    void Update()
    {

    }
}
