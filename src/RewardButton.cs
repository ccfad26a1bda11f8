/*
 * Drives the reward button on the end screen. Start schedules UpdateRewardButton every 0.5 s after
 * a 0.1 s delay; while RewardSystem.instance exists and the network is reachable it refreshes the
 * countdown and swaps between timer and blip. A click logs analytics and additively loads the
 * Rewards scene, or shows the network alert when offline.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardButton : MonoBehaviour
{
    private Button _button;

    public Image blip;
    public Image timerPatch;
    public Text timer;
    public Sprite availableImage;
    private Sprite originalImage;

    void Awake()
    {
        _button = GetComponent<Button>();
        originalImage = _button.image.sprite;

        _button.onClick.AddListener(OpenRewardScreen);
    }

    // Use this for initialization
    void Start()
    {
        // Called by name, so renaming UpdateRewardButton stops the repeat without a compile error.
        InvokeRepeating("UpdateRewardButton", 0.1f, 0.5f);
    }

    
    void UpdateRewardButton()
    {
        if (RewardSystem.instance && EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {

            TimeSpan ts = RewardSystem.instance.GetRemainingTime();
            RewardSystem.instance.CheckifRewardsAvailable();
            // Only the Hours component is shown, so 1 h 5 m 9 s reads "01:05:09" and 1 day 2 h
            // also starts at "02".
            timer.text = String.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);

            // The timer and blip are always opposite: a reward from either source shows the blip
            // and hides the countdown.
            timer.gameObject.SetActive(!(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo));
            blip.gameObject.SetActive((RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo));
            if (RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo)
            {
                ScoreHandlerScript.instance.handleRewardButton();
            }
        }
    }

    public void OpenRewardScreen()
    {
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            RALVENIXGameConstants.rewardsystemClickedFrom = "End Screen";
            GAHelper.LogEvent("End Screen Reward Shown", string.Empty);
            if (RewardSystem.instance)
            {

                if (RewardSystem.instance.isRewardAvailable == true || RewardSystem.instance.isRewardAvailablebyVideo == true)
                {

                    GAHelper.LogFireBaseEvent("gift_box_open", "gift_availability", "available");

                }
                else
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "gift_availability", "not_available");
                }


                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "chapter_name", "style_events");
                    // EventCount is a string, so it is parsed and shifted to one-based; "4" logs
                    // level 5.
                    GAHelper.LogFireBaseEvent("gift_box_open", "Level", int.Parse(GameDatas.instance.EventCount) + 1);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("gift_box_open", "Level", GameDatas.instance.contestId + 1);
                }
            }

            // Additive loading keeps the current scene underneath the rewards scene.
            SceneManager.LoadScene("Rewards", LoadSceneMode.Additive);
        }
        else
        {

            // Same check again, now with the prompt turned on, so the player sees the alert.
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");

        }
    }
}
