// Stand-in for UnityEngine.UI.Extensions.VRInputModule (UI Extensions package): the cursor position, and a submit clicks the target's Button.
namespace UnityEngine.UI.Extensions
{
    public class VRInputModule
    {
        public static Vector3 cursorPosition;

        public static void PointerSubmit(GameObject obj)
        {
            Button b = obj.GetComponent<Button>();
            if (b != null && b.interactable) b.onClick.Invoke();
        }

        public static void PointerEnter(GameObject obj) { }
        public static void PointerExit(GameObject obj) { }
    }
}
