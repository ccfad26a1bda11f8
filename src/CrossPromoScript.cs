/*
 * Shows one of three cross-promotion images, chosen by imageNum, and opens a link when it is
 * tapped. Start copies the cached texture from YoyoImageCache if that slot has loaded and records
 * whether it did. OpenURL then opens the cached click URL on success, or a fixed store link
 * otherwise, and logs through GAHelper. A static flag shared by all instances is set while the
 * application has lost focus, and it suppresses that logging.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoScript : MonoBehaviour {

    public GameObject yoyoObject;

    private RawImage yoyoImage;
    private Image yoyoImage2;

    /// <summary>
    /// Selects the slot, 1 to 3; any other value leaves the image untouched and makes OpenURL do
    /// nothing, since neither switch has a default case.
    /// </summary>
    public int imageNum;
	/// <summary>
	/// Tells OpenURL whether the cached texture was applied; Start sets only the flag that matches
	/// imageNum.
	/// </summary>
	bool success1;
	bool success2;
	bool success3;
	/// <summary>
	/// Static, so one value covers every instance; it is true after the application reports losing
	/// focus, and while it is true OpenURL skips its analytics events.
	/// </summary>
	private static bool isactive=false;

    // Use this for initialization
    void Start () {

        yoyoImage = gameObject.GetComponent<RawImage>();

        yoyoImage2 = gameObject.GetComponent<Image>();

        switch (imageNum)
        {
            case 1:

                // If the cache has not loaded, the element keeps the texture it already had and a
                // tap falls back to the fixed link.
                if (YoyoImageCache.image1loaded) {
                    yoyoImage.texture = YoyoImageCache.image1.texture;
					success1 = true;
				} else {
					success1 = false;
				}

                break;

            case 2:

                if (YoyoImageCache.image2loaded) {
                    yoyoImage.texture = YoyoImageCache.image2.texture;
					success2 = true;
				} else {
					success2 = false;
				}

                break;

            case 3:

                if (YoyoImageCache.image3loaded) {
                    yoyoImage.texture = YoyoImageCache.image3.texture;
                    success3 = true;
                } else {
                    success3 = false;
                }

                break;

        }
       
    }

    public void OpenURL()
    {

		// Stop the url being opened when the user is doing a drag scroll.
		if (Rotator.beingSwiped) {
			return;
		}
        switch (imageNum)
        {
            //FTDS Crosspromo
            case 1:

			// NetworkAvailable(true) shows an alert when offline, and then nothing is opened or
			// logged.
			if (EventHandler.NetworkAvailable (true)) {
				if (success1) {

					Application.OpenURL (YoyoImageCache.clickURL1);
					// The events are logged after the link is opened, and only while the shared
					// flag shows the app still in focus.
					if(!isactive){
						GAHelper.LogEvent("Cross Promotional 1", "Image URL", YoyoImageCache.image1.url, 1);
						GAHelper.LogEvent("Cross Promotional 1", "Last Unlocked Level", "Theme "+LevelData.themeNumber+":"+LevelData.levelNumber, 1);
					}
				} else {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.fabtattoodesignstudio&referrer=utm_source%3Dalso%26utm_campaign%3Dftds_android_also");
					if(!isactive){
					GAHelper.LogEvent ("Cross Promotional 1", "Creative Name", "SFD", 1);
					}
				}
			}
                break;

            //FSD2 Crosspromo
            case 2:

			if (EventHandler.NetworkAvailable (true)) {
				if (success2) {

					Application.OpenURL (YoyoImageCache.clickURL2);

					if(!isactive){
						GAHelper.LogEvent("Cross Promotional 2", "Image URL", YoyoImageCache.image2.url, 1);
						GAHelper.LogEvent("Cross Promotional 2", "Last Unlocked Level", "Theme "+LevelData.themeNumber+":"+LevelData.levelNumber, 1);
					}

				} else {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=air.com.example.internationalfashionstylist&referrer=utm_source%3Dalso_play%26utm_campaign%3Din_FD");
					if(!isactive){
					GAHelper.LogEvent ("Cross Promotional 2", "Creative Name", "BFFHSF2", 1);
					}
				}
			}
                break;

            //MHSB Crosspromo
            case 3:

			if (EventHandler.NetworkAvailable (true)) {
				if (success3) {
					
					Application.OpenURL (YoyoImageCache.clickURL3);

					if (!isactive) {
						GAHelper.LogEvent ("Cross Promotional 3", "Image URL", YoyoImageCache.image3.url, 1);
						GAHelper.LogEvent ("Cross Promotional 3", "Last Unlocked Level", "Theme " + LevelData.themeNumber + ":" + LevelData.levelNumber, 1);
					}

				} else {
					Application.OpenURL ("http://bit.ly/mhsfb_cp_fd");
					if(!isactive){
					GAHelper.LogEvent ("Cross Promotional 3", "Creative Name", "MHSFB", 1);
					}
				}
			}
                break;

        }
    }

	/// <summary>
	/// Clears the shared flag whenever any instance is enabled, so logging resumes when this screen
	/// is shown again.
	/// </summary>
	void OnEnable(){
		isactive = false;
	}

	/// <summary>
	/// Mirrors focus into the shared flag: losing focus sets it and regaining focus clears it.
	/// </summary>
	void OnApplicationFocus(bool focus){

		if (!focus) {
			isactive = true;
		} else {
			isactive = false;
		}
	}
}
