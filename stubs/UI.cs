// Stand-in for the Unity UI package (UnityEngine.UI). It renders nothing: graphics keep their state and
// their rectangles for the EventSystem's raycast.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    /// <summary>Clicked when the mouse is pressed and released over it (EventSystem).</summary>
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        [SerializeField] float m_Value;

        /// <summary>A new value fires onValueChanged, as in Unity.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                float v = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
