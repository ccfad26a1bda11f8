/*
 * When the popup starts, it shows InventoryHandler's two energy costs as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientEnergyPopup : MonoBehaviour {

	public Text energy1Cost;
	public Text energy2Cost;

	void Start () {
		energy1Cost.text = InventoryHandler.Energy1Cost.ToString();
		energy2Cost.text = InventoryHandler.Energy2Cost.ToString();
	}
}
