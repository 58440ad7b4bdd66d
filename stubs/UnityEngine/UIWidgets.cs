// Stand-in for Unity's UnityEngine.UI (engine is not available here): widgets keep their values; Button/Slider fire their events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color _color = Color.white;
        public virtual Color color { get { return _color; } set { _color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public virtual string text { get { return _text; } set { _text = value; } }
    }

    public class Image : MaskableGraphic
    {
        Sprite _override;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return _override != null ? _override : sprite; } set { _override = value; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        Image _image;
        public bool interactable { get; set; } = true;
        public Image image { get { return _image != null ? _image : GetComponent<Image>(); } set { _image = value; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { if (interactable) onClick?.Invoke(); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float _min, _max = 1f, _value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return _min; } set { _min = value; this.value = _value; } }
        public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }
        public virtual float value
        {
            get { return _value; }
            set
            {
                float v = Math.Clamp(value, Math.Min(_min, _max), Math.Max(_min, _max));
                if (v == _value) return;
                _value = v;
                onValueChanged?.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// Setting isOn fires no event, and there is no onValueChanged. Unity's Toggle invokes
        /// onValueChanged whenever isOn changes.
        /// </summary>
        public bool isOn { get; set; }
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { if (interactable) isOn = !isOn; }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        /// <summary>
        /// Setting text fires no event here. Unity's InputField raises onValueChanged when the text
        /// changes.
        /// </summary>
        public string text { get; set; } = "";
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }

    public class Scrollbar : Selectable
    {
        float _value;
        public float value { get { return _value; } set { _value = Math.Clamp(value, 0f, 1f); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public float decelerationRate { get; set; } = 0.135f;
        public float verticalNormalizedPosition { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }

    public class AspectRatioFitter : UIBehaviour
    {
        /// <summary>
        /// Only two of Unity's five aspect modes exist here.
        /// </summary>
        public enum AspectMode { None, WidthControlsHeight }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;
    }
}
