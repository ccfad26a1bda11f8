// Stand-in for UnityEngine.UI.ScrollRect, UnityEngine.UI.GridLayoutGroup and UnityEngine.CanvasGroup; they hold their state.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        float v;
        public float verticalNormalizedPosition { get { return v; } set { v = Mathf.Clamp01(value); } }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }
}
