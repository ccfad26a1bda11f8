/*
 * Keeps the banner ad hidden while this object is active, choosing the phone or tablet banner unit
 * by device size, and shows it again on disable unless the AdsRemoved preference is set.
 */
using UnityEngine;

public class AdsStop : MonoBehaviour
{



    void OnEnable()
    {
        
        string bannerAdUnit = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

        MoPubHelper.hideBanner(bannerAdUnit);
        Debug.Log("Banner hidden");

    }


    void Update()
    {


        // Hiding the banner again every frame keeps it down even if another call shows it while
        // this object is active.
        string bannerAdUnit = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

        MoPubHelper.hideBanner(bannerAdUnit);


    }


    void OnDisable()
    {
        string bannerAdUnit = DeviceSize.isPhone() ? GameData.PhoneBannerID : GameData.TabBannerID;

        if (PlayerPrefs.GetInt("AdsRemoved") == 0)
        {

            MoPubHelper.showBanner(bannerAdUnit); 
              
        }

        Debug.Log("show banner");

        


    }

}
