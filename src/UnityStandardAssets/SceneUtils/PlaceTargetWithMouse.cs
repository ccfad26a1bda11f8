/*
 * On each left click, casts a ray from the main camera through the mouse position and moves this
 * object to the hit point, lifted along the surface normal. It then tells an optional target
 * object to aim at it.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;


        private void Update()
        {
            // find out where the mouse ray intersects with the ground, and position the thing there
            if (Input.GetMouseButtonDown(0))
            {
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // A click that hits no collider leaves the object where it is.
                if (Physics.Raycast(ray, out hit))
                {
                    // Example: a hit on flat ground at (2,0,5) with an upward normal and offset
                    // 1.5 places the object at (2,1.5,5).
                    transform.position = hit.point + (hit.normal*surfaceOffset);
                    if (setTargetOn != null)
                    {
                        // SendMessage calls a SetTarget method on setTargetOn's components and
                        // passes this transform.
                        setTargetOn.SendMessage("SetTarget", transform);
                    }
                }
            }
        }
    }
}
