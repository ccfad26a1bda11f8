
/*
 * Moves its object to the scaled mouse position every frame and publishes that position to
 * VRInputModule. It also forwards trigger enter and exit, and a left click on the current
 * collider, to VRInputModule's pointer methods.
 */
namespace UnityEngine.UI.Extensions
{
#pragma warning disable 414
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        public float xSens, ySens;
        private Collider currentCollider;

        void Update()
        {
            // With ySens 0.01 and mouse y 300, y becomes 300 × 0.01 − 1 = 2, while z keeps the
            // object's current depth.
            Vector3 pos = new Vector3() {
                x = Input.mousePosition.x * xSens,
                y = Input.mousePosition.y * ySens - 1,
                z = transform.position.z
            };
            transform.position = pos;
            VRInputModule.cursorPosition = transform.position;
            if (Input.GetMouseButtonDown(0))
            {
                // Only the most recently entered collider is submitted, and exiting any collider
                // clears it.
                if (currentCollider)
                {
                    VRInputModule.PointerSubmit(currentCollider.gameObject);
                }
            }
        }

        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }
    }
#pragma warning restore 414
}
