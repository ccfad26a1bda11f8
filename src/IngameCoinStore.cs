/*
 * Rebuilds the in-game coin pack list. It first clears both container patches, then creates one
 * coin pack prefab for each comma-separated entry in RALVENIXGameConstants.IngameCoinPackOrder.
 * Packs go into the shoe patch when the selected side category is "Shoes" or "Prop", and into the
 * other patch otherwise. GameDatas.instance.sideCanvasSelected must already be set, which happens
 * when a side option is clicked, before displayCoinPack runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class IngameCoinStore : MonoBehaviour
{
    public static IngameCoinStore instance;

    public GameObject ingameStorePatch,
                      ingameStoreShoePatch,
                      IAPText,
                      coinPackPrefab;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Only this component is destroyed, and its GameObject stays in the scene.
            Destroy(this);
        }
    }

    void Start()
    {

    }

    public void displayCoinPack()
    {
        IAPText.SetActive(true);
        // Unity's Destroy takes effect at the end of the frame, so the old children still exist
        // alongside the new packs until then.
        foreach (Transform child in ingameStorePatch.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in ingameStoreShoePatch.transform)
        {
            Destroy(child.gameObject);
        }
        ingameStoreShoePatch.SetActive(true);
        ingameStorePatch.SetActive(true);

        string ingameCoinPackOrder = RALVENIXGameConstants.IngameCoinPackOrder;
        Debug.Log("GameDatas.instance.StoreOrder ::::::::" + ingameCoinPackOrder);
        // StringSplitOptions.None keeps empty entries. For example, "a,b" yields two packs named
        // "a" and "b" with instanceID 1 and 2.
        string[] orderArr = ingameCoinPackOrder.Split(new string[] { "," }, System.StringSplitOptions.None);
        if (orderArr.Length > 0)
        {
            for (int i = 0; i < orderArr.Length; i++)
            {
                GameObject coinPackPrefabObj = null;
                if (GameDatas.instance.sideCanvasSelected.getMe().ToString() == "Shoes" || GameDatas.instance.sideCanvasSelected.getMe().ToString() == "Prop")
                {
                    coinPackPrefabObj = Instantiate(coinPackPrefab, ingameStoreShoePatch.transform) as GameObject;
                }
                else
                {
                    coinPackPrefabObj = Instantiate(coinPackPrefab, ingameStorePatch.transform) as GameObject;
                }
                // The name and the 1-based instanceID are set before initCoinPack, so that call
                // can read them.
                coinPackPrefabObj.name = orderArr[i];
                CoinPackHandler coinPack = coinPackPrefabObj.GetComponent<CoinPackHandler>();
                coinPack.instanceID = (i + 1);
                coinPack.initCoinPack();
            }
        }
    }
}
