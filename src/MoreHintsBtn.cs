/*
 * Pulses the object's scale around 0.8 every frame, with x and y out of phase.
 */
using UnityEngine;

public class MoreHintsBtn : MonoBehaviour
{
    public float scaleDelta = 0.0625f;
    public float timerSmooth = 8.0f;
    Vector3 scale = new Vector3(1f, 1f, 1f);
    void Update()
    {
        // Cos and sin put x and y a quarter cycle apart; with the defaults each axis runs from
        // 0.7375 to 0.8625 and a full cycle takes 2π/8 ≈ 0.785 s.
        scale.x = 0.8f + Mathf.Cos(Time.timeSinceLevelLoad * timerSmooth) * scaleDelta;
        scale.y = 0.8f + Mathf.Sin(Time.timeSinceLevelLoad * timerSmooth) * scaleDelta;
        transform.localScale = scale;
    }

}
