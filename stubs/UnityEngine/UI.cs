// Part of the Unity engine stand-in: UI components, UnityEvents and pointer events.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Base of the events; Instantiate gives each clone a fresh, empty event.</summary>
    public abstract class UnityEventBase { }

    /// <summary>Listeners added in code, plus persistent ones (what a scene file wires in the
    /// inspector) that RemoveAllListeners leaves and Invoke calls first.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> runtime = new List<UnityAction>();

        public void AddListener(UnityAction call) => runtime.Add(call);

        public void RemoveAllListeners() => runtime.Clear();

        public void AddPersistentListener(UnityAction call) => persistent.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in persistent.ToArray())
                call();
            foreach (UnityAction call in runtime.ToArray())
                call();
        }
    }

    /// <summary>Listeners added in code only.</summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> runtime = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => runtime.Add(call);

        public void RemoveAllListeners() => runtime.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in runtime.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>Would give the control the focus; shows nothing here.</summary>
        public virtual void Select() { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
                onClick.Invoke();
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }

        float sizeValue = 0.2f;
        float position;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        /// <summary>The handle's share of the bar, 0..1. Setting it invokes nothing.</summary>
        public float size
        {
            get { return sizeValue; }
            set { sizeValue = Mathf.Clamp01(value); }
        }

        /// <summary>The handle's place, 0..1. A change invokes onValueChanged.</summary>
        public float value
        {
            get { return position; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == position)
                    return;
                position = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class InputField : Selectable
    {
        string content = "";

        public Text textComponent { get; set; }

        /// <summary>Setting it also shows it in textComponent.</summary>
        public string text
        {
            get { return content; }
            set
            {
                content = value ?? "";
                if (textComponent != null)
                    textComponent.text = content;
            }
        }
    }
}
