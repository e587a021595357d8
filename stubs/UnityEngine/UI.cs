// Stand-in for Unity: uGUI components (Canvas, CanvasGroup, Graphic, Image, Text, Button, Toggle, Slider, Scrollbar ...); they hold state, nothing is drawn.
using System;
using System.Collections;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }

        /// <summary>
        /// This stub does nothing, while Unity's version rebuilds the layout and geometry of all
        /// canvases at once.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        private float alphaValue = 1f;

        public CanvasGroup()
        {
            interactable = true;
            blocksRaycasts = true;
        }

        public float alpha
        {
            get { return alphaValue; }
            set { alphaValue = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; }
        public bool blocksRaycasts { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 screen = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(screen.x, screen.y);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Material graphicMaterial;
        [NonSerialized] private Coroutine alphaFade;

        protected Graphic()
        {
            color = Color.white;
            raycastTarget = true;
        }

        // Unity's Graphic requires a RectTransform and a CanvasRenderer on its object.
        protected virtual void Awake()
        {
            if (!(transform is RectTransform))
            {
                gameObject.AddComponent<RectTransform>();
            }
            if (GetComponent<CanvasRenderer>() == null)
            {
                gameObject.AddComponent<CanvasRenderer>();
            }
        }

        public virtual Color color { get; set; }
        public bool raycastTarget { get; set; }

        public RectTransform rectTransform
        {
            get
            {
                RectTransform rect = transform as RectTransform;
                if (rect == null)
                {
                    rect = gameObject.AddComponent<RectTransform>();
                }
                return rect;
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer renderer = GetComponent<CanvasRenderer>();
                if (renderer == null)
                {
                    renderer = gameObject.AddComponent<CanvasRenderer>();
                }
                return renderer;
            }
        }

        // Unity hands out its default UI material when none is assigned.
        public virtual Material material
        {
            get
            {
                if (graphicMaterial == null)
                {
                    graphicMaterial = new Material("Default UI Material");
                }
                return graphicMaterial;
            }
            set { graphicMaterial = value; }
        }

        // Fades the CanvasRenderer alpha over the duration, as Unity's tween does.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (alphaFade != null)
            {
                StopCoroutine(alphaFade);
                alphaFade = null;
            }
            CanvasRenderer renderer = canvasRenderer;
            if (duration <= 0f || !isActiveAndEnabled)
            {
                renderer.SetAlpha(alpha);
                return;
            }
            alphaFade = StartCoroutine(FadeAlpha(renderer, alpha, duration, ignoreTimeScale));
        }

        private IEnumerator FadeAlpha(CanvasRenderer renderer, float target, float duration, bool ignoreTimeScale)
        {
            float start = renderer.GetAlpha();
            float elapsed = 0f;
            while (elapsed < duration)
            {
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (renderer == null)
                {
                    yield break;
                }
                renderer.SetAlpha(Mathf.Lerp(start, target, Mathf.Clamp01(elapsed / duration)));
                if (elapsed < duration)
                {
                    yield return null;
                }
            }
            alphaFade = null;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        private string textValue = "";

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        protected Selectable()
        {
            interactable = true;
        }

        public bool interactable { get; set; }
        public Graphic targetGraphic { get; set; }
        public SpriteState spriteState { get; set; }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// No code in this stub raises onClick; in Unity the event system invokes it when the
        /// button is clicked while interactable.
        /// </summary>
        private ButtonClickedEvent clickedEvent = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clickedEvent; }
            set { clickedEvent = value; }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on;

        public Toggle()
        {
            onValueChanged = new ToggleEvent();
        }

        public ToggleEvent onValueChanged { get; set; }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float min;
        private float max = 1f;
        private float current;
        private bool whole;

        public Slider()
        {
            onValueChanged = new SliderEvent();
        }

        public SliderEvent onValueChanged { get; set; }

        public float minValue
        {
            get { return min; }
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public bool wholeNumbers
        {
            get { return whole; }
            set { whole = value; Set(current); }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (whole)
            {
                v = Mathf.Round(v);
            }
            if (current == v)
            {
                return;
            }
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float current;
        private float handleSize = 0.2f;

        public Scrollbar()
        {
            onValueChanged = new ScrollEvent();
        }

        public ScrollEvent onValueChanged { get; set; }

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (current == v)
                {
                    return;
                }
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public float size
        {
            get { return handleSize; }
            set { handleSize = Mathf.Clamp01(value); }
        }
    }
}
