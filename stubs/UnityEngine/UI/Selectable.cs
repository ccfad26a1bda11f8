// Stand-in for UnityEngine.UI controls: Selectable, Button, Slider, Scrollbar, InputField, Dropdown;
// they hold their state, and Button.onClick calls the listeners added in code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        Image img;
        public bool interactable { get; set; } = true;
        /// <summary>
        /// Falls back to the object's Image when none was set; Unity returns only the target
        /// graphic as an Image, and null otherwise.
        /// </summary>
        public Image image { get { return img ?? GetComponent<Image>(); } set { img = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float v;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public float value { get { return v; } set { v = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Scrollbar : Selectable
    {
        float v;
        public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }
        int v;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }
        public int value
        {
            get { return v; }
            set { if (options.Count > 0) { v = Mathf.Clamp(value, 0, options.Count - 1); RefreshShownValue(); } }
        }
        public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); v = 0; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = options.Count > 0 ? options[v].text : ""; }
    }
}
