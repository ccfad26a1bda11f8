/*
 * Drives a ten-slide carousel that turns about its y axis in 36-degree stops, either by a
 * horizontal swipe or through turn from the UI. turnPanel and turnPanelInstant share currentAngle
 * and wrap it between 0 and 9. They also switch the matching paginator, publish the stop to
 * ThemeSelection.myCurrentAngle and rotate toward angles[currentAngle]. While turning, PanelAngle
 * fades each slide by its depth and disables the buttons of faded slides, and they are re-enabled
 * once the turn ends. Start jumps straight to the stop for LevelData.themeNumber.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Rotator : MonoBehaviour
{
    public Slider s;
    public CanvasGroup[] cg;
    // Control these public variables.
    public Transform panel;
    public GameObject[] slides;
    public Button[] buttons;
    private float sizeAngle = 25f; // Angle Size of the object
    /// <summary>
    /// One target y rotation per stop, 36 degrees apart, indexed by currentAngle.
    /// </summary>
    private float[] angles = new float[] { 0, 36, 72, 108, 144, 180, 216, 252, 288, 324 };
    private int currentAngle; // Current face of the object
    public static int currentPage;
    private float more; // Velocity of the Touch Movement
    private float rotAngle;

    //The list of paginators
    public GameObject[] paginators;

    /// <summary>
    /// Identity map from stop to paginator index, so stop k shows paginators[k].
    /// </summary>
    private int[] pageArray;

    public GameObject themetext;

    void Start()
    {
        panel.eulerAngles = new Vector3(800, 800, 800);
        pageArray = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        // The carousel's initial y rotation comes from the slider's value.
        transform.eulerAngles = new Vector3(0, s.value, 0);
        for (int i = 0; i < 10; i++)
        {
            // Alpha is (1 - (z - 90) / 90) to the 9th power, using world z: z = 90 gives 1, z =
            // 135 gives 0.5^9 ≈ 0.002 and z = 180 gives 0. Any alpha above 0.98 is rounded up to
            // 1.
            cg[i].alpha = Mathf.Pow(1 - (slides[i].transform.position.z - 90) / 90, 9);
            if (cg[i].alpha > 0.98f) cg[i].alpha = 1;
        }
        Debug.Log("current angle ***********1:" + LevelData.themeNumber);
        // Turns one stop at a time from stop 0 to the saved theme. Themes 2, 3 and 4 step backward
        // to stops 8, 7 and 6. Themes 5 to 9 step forward to stops 5, 4, 3, 1 and 2, and theme 1
        // stays at stop 0.
        switch (LevelData.themeNumber)
        {
            case 1: break;
            case 2: turnPanelInstant(-1); turnPanelInstant(-1); break;
            case 3: turnPanelInstant(-1); turnPanelInstant(-1); turnPanelInstant(-1); break;
            case 4: turnPanelInstant(-1); turnPanelInstant(-1); turnPanelInstant(-1); turnPanelInstant(-1); break;
            case 5: turnPanelInstant(1); turnPanelInstant(1); turnPanelInstant(1); turnPanelInstant(1); turnPanelInstant(1); break;
            case 6: turnPanelInstant(1); turnPanelInstant(1); turnPanelInstant(1); turnPanelInstant(1); break;
            case 7: turnPanelInstant(1); turnPanelInstant(1); turnPanelInstant(1); break;
            case 8: turnPanelInstant(1); break;
            case 9: turnPanelInstant(1); turnPanelInstant(1); break;
        }
        if (currentAngle == 9)
        {
            themetext.SetActive(false);
        }
        else
        {
            themetext.SetActive(true);
        }
    }

    /// <summary>
    /// Recomputes every slide's alpha from its depth and disables the button of any slide below
    /// 0.95. The button test uses the alpha before the 0.9 rounding, so a slide at 0.93 is drawn at
    /// full alpha yet not clickable.
    /// </summary>
    public void PanelAngle()
    {
        for (int i = 0; i < 10; i++)
        {
            cg[i].alpha = Mathf.Pow(1 - (slides[i].transform.position.z - 90) / 90, 9);
            if (cg[i].alpha < 0.95f) { buttons[i].GetComponent<Button>().interactable = false; }
            if (cg[i].alpha > 0.9f) cg[i].alpha = 1;
            // Folds each slide's y rotation into 0 to 180, so 300 becomes 60; the field ends up
            // holding the last slide's value.
            rotAngle = Mathf.Abs(slides[i].transform.eulerAngles.y);
            if (rotAngle > 180) rotAngle = 360 - rotAngle;
        }
    }
    /// <summary>
    /// Static; set once a finger has moved at least minSwipeDist in the current touch, and cleared
    /// when a touch ends.
    /// </summary>
    public static bool beingSwiped = false;

    /// <summary>
    /// Detects quick horizontal swipes: a touch counts only if it lasts under maxSwipeTime (0.5 s)
    /// and travels more than minSwipeDist (50 pixels). The dominant axis decides the direction and
    /// vertical swipes do nothing. A rightward swipe turns the carousel by -1 and a leftward one by
    /// +1.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    //When a touch has first been detected, change the message and record the starting position
                    case TouchPhase.Began:
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                        break;

                    //Determine if the touch is a moving touch
                    case TouchPhase.Moved:
                        if ((touch.position - fingerStartPos).magnitude >= minSwipeDist) beingSwiped = true;
                        break;

                    case TouchPhase.Canceled:
                        isSwipe = false;
                        break;
                    //Report that a direction has been chosen when the finger is lifted
                    case TouchPhase.Ended:
                        beingSwiped = false;
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }
                            else
                            {
                                swipeType = Vector2.up * Mathf.Sign(direction.y);
                            }

                            if (swipeType.x != 0.0f)
                            {
                                if (swipeType.x > 0.0f)
                                {
                                    tapCount = 0;
                                    Debug.Log("RIGHT");
                                    StartCoroutine(turnPanel(-1));
                                }
                                else
                                {
                                    tapCount = 0;
                                    Debug.Log("LEFT");
                                    StartCoroutine(turnPanel(1));
                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Entry point for UI buttons; d is passed on unchanged to turnPanel as the step direction.
    /// </summary>
    public void turn(int d)
    {
        Debug.Log("DDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDD:" + d);
        StartCoroutine(turnPanel(d));
    }

    Vector2 fingerStartPos = Vector2.zero;
    float minSwipeDist = 50.0f;
    float maxSwipeTime = 0.5f;
    private float x;
    private float y;
    private bool swipeStarted;
    private float fingerStartTime;
    private bool isSwipe;
    private int tapCount;

    /// <summary>
    /// Hides the old paginator, steps currentAngle, wrapping -1 to 9 and 10 to 0, toggles themetext
    /// and shows the new paginator. It then slerps the rotation 4 × deltaTime of the way to the
    /// target about every 0.03 s until within 0.2 degrees, refreshing the fades after each step.
    /// </summary>
    private IEnumerator turnPanel(int direction)
    {
        float startRotation = transform.localEulerAngles.y;
        paginators[pageArray[currentAngle]].SetActive(false);
        currentAngle += direction;
        if (currentAngle < 0)
        {
            currentAngle = 9;
        }
        Debug.Log("currentAngle:::::::::::::::" + currentAngle);
        if (currentAngle == 10)
        {
            currentAngle = 0;
        }
        ThemeSelection.myCurrentAngle = currentAngle;
        if (currentAngle == 9)
        {
            themetext.SetActive(false);
        }
        else
        {
            themetext.SetActive(true);
        }
        Debug.Log("pageArray[currentAngle]:" + pageArray[currentAngle]);
        Debug.Log("pageArray[currentAngle]:" + paginators[pageArray[currentAngle]]);
        paginators[pageArray[currentAngle]].SetActive(true);
        while (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, angles[currentAngle])) > 0.2f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, angles[currentAngle], 0), 4 * Time.deltaTime);
            yield return new WaitForSeconds(0.03f);
            PanelAngle();
        }
        // Runs only after the rotation settles, undoing the disabling that PanelAngle did
        // mid-turn.
        for (int i = 0; i < 10; i++)
        {
            buttons[i].GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Same stepping as turnPanel but without yielding: the slerp loop runs within the current
    /// frame, with a 1-degree tolerance and rate 5 × deltaTime, and themetext is left to the
    /// caller.
    /// </summary>
    private void turnPanelInstant(int direction)
    {
        float startRotation = transform.localEulerAngles.y;
        paginators[pageArray[currentAngle]].SetActive(false);
        currentAngle += direction;
        if (currentAngle < 0)
        {
            currentAngle = 9;
        }
        if (currentAngle == 10)
        {
            currentAngle = 0;
        }
        ThemeSelection.myCurrentAngle = currentAngle;
        Debug.Log("currentAngle" + currentAngle);
        paginators[pageArray[currentAngle]].SetActive(true);
        while (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, angles[currentAngle])) > 1f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, angles[currentAngle], 0), 5 * Time.deltaTime);
            PanelAngle();
        }
        for (int i = 0; i < 10; i++)
        {
            buttons[i].GetComponent<Button>().interactable = true;
        }
    }
}
