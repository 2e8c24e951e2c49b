// Engine stand-in: stands in for Unity's UI, events, audio mixer groups and TextMeshPro types that the
// kit uses. There is no renderer: colours and fills are kept, and Host's text screen shows them.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha
        {
            get => m_Alpha;
            set => m_Alpha = Mathf.Clamp01(value);
        }
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A named object; the kit addresses volumes by the group's name.</summary>
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void Invoke() => new List<UnityAction>(_listeners).ForEach(l => l());

        /// <summary>
        /// For Instantiate: a listener on an object of the copied tree, as the editor's persistent calls
        /// are, calls the same method on its clone; other listeners stay behind.
        /// </summary>
        internal UnityEvent Clone(IDictionary<Object, Object> map)
        {
            var clone = new UnityEvent();
            foreach (var listener in _listeners)
            {
                if (listener.Target is Object target && map.TryGetValue(target, out var copy))
                {
                    clone.AddListener((UnityAction) System.Delegate.CreateDelegate(typeof(UnityAction), copy, listener.Method));
                }
            }

            return clone;
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);
        public void Invoke(T0 arg0) => new List<UnityAction<T0>>(_listeners).ForEach(l => l(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        /// <summary>With no renderer to tween, the target colour is taken at once.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // Unity tweens the CanvasRenderer's colour and leaves the color property as it was,
            // while this stub writes color itself, so a later read of color returns the faded-to
            // value.
            color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color selectedColor;
        public Color disabledColor;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.96f, 0.96f, 0.96f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
            fadeDuration = 0.1f
        };
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public ColorBlock colors = ColorBlock.defaultColorBlock;

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        public bool interactable
        {
            get => m_Interactable;
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }

                m_Interactable = value;
                DoStateTransition(CurrentState, false);
            }
        }

        /// <summary>
        /// Only Normal or Disabled come out here; Unity's Selectable also reports Highlighted,
        /// Pressed and Selected from pointer and selection state.
        /// </summary>
        private SelectionState CurrentState => m_Interactable ? SelectionState.Normal : SelectionState.Disabled;

        protected virtual void OnEnable()
        {
            DoStateTransition(CurrentState, true);
        }

        /// <summary>
        /// Unity's Selectable applies its transition here, such as tinting the target graphic with
        /// the colours block; this stub's base does nothing.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [SerializeField] private UnityEvent m_OnClick = new UnityEvent();

        public UnityEvent onClick => m_OnClick;

        /// <summary>
        /// eventData is not read here; Unity's Button ignores any click made with a button other
        /// than the left one.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.activeInHierarchy && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        [System.NonSerialized] public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept between 0 and 1; a change raises onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                var clamped = Mathf.Clamp01(value);
                if (clamped == m_Value)
                {
                    return;
                }

                m_Value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// A plain stored value in this stub; Unity's ScrollRect computes it from, and applies it
        /// to, the content's position within the viewport.
        /// </summary>
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        [UnityEngine.SerializeField] private string m_text = "";

        public string text
        {
            get => m_text;
            set => m_text = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
