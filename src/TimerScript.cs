/*
 * Counts a static seconds value down from LevelData.time, one step per second, and shows it in a
 * text field. At zero it stops and calls TimeUp on the object named "Level UI".
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{


    public Text t;
    public static int timer;
    bool isTimeRunnng;
    public Animation lessTimeAnimator;
    bool blinking;

    void Start()
    {
        timer = LevelData.time;
        t.text = timer.ToString();

    }

    public void PauseTimer()
    {
        isTimeRunnng = false;
        CancelInvoke("TimeUpdate");
    }

    public void ResumeTimer()
    {
        if (!isTimeRunnng)
        {
            isTimeRunnng = true;
            // A delay of 0 makes the first tick run at once. The flag keeps a second resume from
            // stacking another repeating call.
            InvokeRepeating("TimeUpdate", 0, 1);
        }
    }

    private void TimeUpdate()
    {
        if (timer > 0)
            timer--;
        t.text = timer.ToString();
        if (timer == 0)
        {
            PauseTimer();
            GameObject.Find("Level UI").GetComponent<LevelUI>().TimeUp();
        }
    }

    public static void ResetTime()
    {
        timer = LevelData.time;
    }
}
