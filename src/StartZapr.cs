/*
 * On Start, adds a ZaprDataSdkPlugin to this GameObject and starts it with its unset default
 * settings.
 */
using UnityEngine;

public class StartZapr : MonoBehaviour
{
	private ZaprDataSdkPlugin zaprDataPlugin;

	private void Start()
	{
		this.zaprDataPlugin = base.gameObject.AddComponent<ZaprDataSdkPlugin>();
		this.zaprDataPlugin.startZaprService();
	}

	private void Update()
	{
	}
}
