// Stand-in for UnityEngine.UI graphics: Graphic, Text, Image, RawImage, Mask; they hold their state.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        /// <summary>
        /// Uses the sprite's pixel size unscaled; Unity divides it by the sprite's pixels per unit
        /// over the canvas reference.
        /// </summary>
        public override void SetNativeSize() { if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        public override void SetNativeSize() { if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height); }
    }

    public class Mask : MonoBehaviour
    {
    }
}
