/*
 * Picks the intro image in Awake from the height-to-width ratio: 2 or more marks the device as
 * tall and shows a random tall sprite at 0.724 scale, phones or exactly 1.6 show a random standard
 * sprite with a moved tap prompt, and others get the first tablet sprite.
 */
using UnityEngine;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

public class iOSIntroScreenManager : MonoBehaviour
{
    public UnityEngine.UI.Image introImage;
    public Sprite[] introSprites;
    public Sprite[] ratio2IntroSprites;
    public Sprite[] tabletSprite;
    public GameObject tapToContinue;

	void Awake ()
	{

        // Example: 2436 by 1125 gives about 2.17, so the tall branch is taken.
        float ratio = ((float)Screen.height / (float)Screen.width);
        Debug.Log("ratio;::::::" + ratio);
        if (ratio >= 2)
        {
            RALVENIXGameConstants.isPhoneX = true;
            introImage.sprite = ratio2IntroSprites[Random.Range(0, ratio2IntroSprites.Length)];
            introImage.transform.localScale = Vector2.one * .724f;
            introImage.SetNativeSize();
        }
        else if (DeviceSize.isPhone() || ratio == 1.6f)
        {
            introImage.sprite = introSprites[Random.Range(0, introSprites.Length)];
            tapToContinue.GetComponent<RectTransform>().anchoredPosition=new Vector2(17,-590);
        }
        else
            introImage.sprite = tabletSprite[0];
	}
}
