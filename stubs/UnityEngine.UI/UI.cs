// Stand-in for the Unity engine: UnityEngine.UI controls (values and events, no drawing)
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color graphicColor = Color.white;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : MaskableGraphic
    {
        string content = "";

        public virtual string text
        {
            get { return content; }
            set { content = value ?? ""; }
        }

        public int fontSize { get; set; } = 14;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            clicked.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float current;
        float min;
        float max = 1f;
        SliderEvent changed = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return changed; }
            set { changed = value; }
        }

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                Set(current);
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                Set(current);
            }
        }

        public virtual float value
        {
            get { return current; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float clamped = min <= max ? Mathf.Clamp(input, min, max) : Mathf.Clamp(input, max, min);
            if (clamped == current) return;
            current = clamped;
            changed.Invoke(clamped);
        }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
