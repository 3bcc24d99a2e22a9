// Stand-in for Unity UI (UnityEngine.UI) and TextMesh Pro (TMPro): components that hold their state, draw nothing.
using System.Collections.Generic;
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
        private ToggleGroup _group;
        private bool _isOn;

        public ToggleGroup group
        {
            get { return _group; }
            set { _group = value; value.toggles.Add(this); }
        }

        // switching a toggle on switches the others of its group off
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                _isOn = value;
                if (value && _group != null)
                    _group.toggles.ForEach(t => t._isOn = t == this);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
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
