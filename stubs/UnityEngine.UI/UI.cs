// Stand-in for Unity's UI (UnityEngine.UI): Graphic, Image, Text, Button, Slider and Toggle as
// plain holders. Nothing is drawn; CrossFadeAlpha fades the CanvasRenderer's alpha over frames.
// Not Unity's code.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        /// <summary>
        /// ignoreTimeScale is not read here, while Unity then fades in unscaled time; an earlier
        /// fade on this graphic also keeps running here, where Unity stops it.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CanvasRenderer target = canvasRenderer;
            float start = target.GetAlpha(), elapsed = 0f;
            Engine.AddTween(this, dt =>
            {
                elapsed += dt;
                float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
                target.SetAlpha(Mathf.Lerp(start, alpha, t));
                return t >= 1f;
            });
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float m_fillAmount = 1f;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
