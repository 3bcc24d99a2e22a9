// Stand-in for Unity UI (UnityEngine.UI) and TextMesh Pro (TMPro): components that hold their state, draw nothing.
using UnityEngine;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
    }

    public class Graphic : MonoBehaviour
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Selectable
    {
        public Image image
        {
            get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
    }
}

namespace TMPro
{
    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public string text = "";
    }

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
