using UnityEngine;

public class SetCanvasBounds : MonoBehaviour
{
	public RectTransform canvas;
	public RectTransform panel;
	private Rect lastSafeArea = new Rect (0, 0, 0, 0);
	public bool matchWidth = true;

	/// <summary>
	/// Always the full screen, so the panel's anchors span 0 to 1.
	/// </summary>
	Rect GetSafeArea ()
	{
		var xMin = 0;
		var yMin = 0;
		var xMax = Screen.width;
		var yMax = Screen.height;

		return new Rect (xMin, yMin, xMax, yMax);
	} 

	void Start ()
	{
	}

	void ApplySafeArea (Rect area)
	{
		Vector2 anchorMin = area.position;
		Vector2 anchorMax = area.position + area.size;
		// Dividing by the screen size turns pixels into anchor fractions. On 1080x1920 a full rect
		// gives (0,0)-(1,1).
		anchorMin.x /= Screen.width;
		anchorMin.y /= Screen.height;
		anchorMax.x /= Screen.width;
		anchorMax.y /= Screen.height;
		panel.anchorMin = anchorMin;
		panel.anchorMax = anchorMax;
		lastSafeArea = area;
	}
	
	void Update ()
	{
		Rect safeArea = GetSafeArea (); 
		// The initial zero rect forces the first apply. After that, the anchors change only when
		// the rect changes.
		if (safeArea != lastSafeArea) {
			ApplySafeArea (safeArea); 
		}
	}
}
