using UnityEngine;
using LitJson;
 


public class InitIAB_Combo : MonoBehaviour
{
	/// <summary>
	/// Initialises billing with a second key and requests product data; both sku arrays are empty,
	/// so the callback only logs.
	/// </summary>
	void Start()
	{
		Prime31.IAP.init("YOUR_SECONDARY_GOOGLE_PLAY_PUBLIC_KEY");
		QueryProducts();

		Debug.Log ("game object nameeeee:"+this.gameObject.name);
	}
	void QueryProducts()
	{
		// we have a blank array for the subscriptions since we are only querying for managed products
		var skus = new string[]
		{
		};
		skus = new string[]
		{
		};
		// we are dealing with only managed products! Do not include subscription skus.
		Prime31.IAP.requestProductData(skus,new string[] { }, productList =>
				{
					Debug.Log("Product list received");
					Prime31.Utils.logObject(productList);
				});
	}

	void Update()
	{
	}
}
