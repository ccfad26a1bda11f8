/*
 * Places this UI element at one of two inspector-set anchored positions, picked in Start by
 * whether screen height divided by width is below 1.7.
 */
using UnityEngine;
 
 public class AspectRatioHelper : MonoBehaviour
 {
     public Vector2 targetPositionForLowerAspect;
     public Vector2 targetPositionForHigherAspect;
     public float aspect;
     GameObject UIObject;
 
     void Awake()
     {
         UIObject=gameObject;
         aspect = AspecRatio(); ;
         Debug.Log("Aspect: " + aspect);
     }
 
 
     void Start()
     {
	     // A 1920 by 1080 portrait screen gives 1.78, so it takes the higher-aspect position.
	     if (AspecRatio() < 1.7f) {
		     UIObject.GetComponent<RectTransform> ().anchoredPosition = targetPositionForLowerAspect;
	     } else {
		     UIObject.GetComponent<RectTransform> ().anchoredPosition = targetPositionForHigherAspect;
	     }
     }
 
	float AspecRatio(){
		float aspect;
		aspect = (float)Screen.height / (float)Screen.width;
		return aspect;
	}
}
