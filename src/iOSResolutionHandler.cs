/*
 * Sets a RectTransform's position, size and scale once in Awake for the device class. It uses the
 * iPhone X values when RALVENIXGameConstants.isPhoneX is true and scale_x.x is positive, and
 * otherwise the phone or tablet values chosen by DeviceSize.isPhone. An optional scroll view gets
 * the matching sizeDelta.
 */
using UnityEngine;

public class iOSResolutionHandler : MonoBehaviour
{
    public RectTransform scrollViewRect;
    public Vector2 scrollViewDelta_iPhone;
    public Vector2 scrollViewDelta_iPad;

    [Header("iPhoneX")]
    public bool transformForIPhoneX;
    public Vector2 scrollViewDelta_x;

    private RectTransform thisObject;

    [Header("iPhone")]
    public Vector2 position_iPhone = new Vector2();
    public Vector2 deltaSize_iPhone = new Vector2(100, 100);
    public Vector3 scale_iPhone = new Vector3(1, 1, 1);

    [Header("iPad")]
    public Vector2 position_iPad = new Vector2();
    public Vector2 deltaSize_iPad = new Vector2(100, 100);
    public Vector3 scale_iPad = new Vector3(1, 1, 1);

    public Vector2 position_x = new Vector2();
    public Vector2 deltaSize_x = new Vector2(100, 100);
    public Vector3 scale_x = new Vector3(0, 0, 0);

    void Awake()
    {
        // Any inspector value is overwritten, so the flag always follows the constant.
        transformForIPhoneX = RALVENIXGameConstants.isPhoneX;
        HandleResolution();
    }

    void HandleResolution()
    {
        thisObject = gameObject.GetComponent<RectTransform>();

        // scale_x defaults to zero, so the X layout applies only once the inspector gives it a
        // positive x scale; until then X devices take the phone or tablet branch.
        if (transformForIPhoneX && scale_x.x > 0)
        {
            if(scrollViewRect != null)
            {
                scrollViewRect.sizeDelta = scrollViewDelta_x;
            }
            thisObject.anchoredPosition = position_x;
            thisObject.sizeDelta = deltaSize_x;
            thisObject.localScale = scale_x;
        }
        else
        {
            if (DeviceSize.isPhone())
            {
                thisObject.anchoredPosition = position_iPhone;
                thisObject.sizeDelta = deltaSize_iPhone;
                thisObject.localScale = scale_iPhone;
            }
            else
            {
                thisObject.anchoredPosition = position_iPad;
                thisObject.sizeDelta = deltaSize_iPad;
                thisObject.localScale = scale_iPad;
            }

            // The scroll view is optional, and a null reference leaves only this object resized.
            if (scrollViewRect != null)
            {
                if (DeviceSize.isPhone())
                {
                    scrollViewRect.sizeDelta = scrollViewDelta_iPhone;
                }
                else
                {
                    scrollViewRect.sizeDelta = scrollViewDelta_iPad;
                }
            }
        }
    }
}
