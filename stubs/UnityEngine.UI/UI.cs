// Stand-in for the Unity engine: UnityEngine.UI controls (values, no drawing)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Controls only hold values and draw nothing. Slider always clamps to 0..1 because it has no
    /// minValue or maxValue, and Button has no onClick.
    /// </summary>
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

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        float current;

        public virtual float value
        {
            get { return current; }
            set { Set(value); }
        }

        void Set(float input)
        {
            current = Mathf.Clamp01(input);
        }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
