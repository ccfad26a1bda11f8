using UnityEngine;

//Empty
public class StoreHelper : MonoBehaviour {
}
