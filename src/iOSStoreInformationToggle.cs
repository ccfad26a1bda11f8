/*
 * Holds references to three store text objects; its Awake does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class iOSStoreInformationToggle : MonoBehaviour
{
    public GameObject noAdsText;
    public GameObject sellingtext;
    public GameObject coinsText;


    void Awake()
    {
      

    }
}
