// Stand-in for the Unity engine: the UI components, UnityEvents and the event system's pointer
// interfaces. Nothing is shown and no pointer events arrive; the values are only kept.
namespace UnityEngine.UI
{
    using System.Collections.Generic;
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public List<OptionData> options { get; } = new List<OptionData>();
        /// <summary>
        /// Kept exactly as given; Unity clamps it to the range of options and raises
        /// onValueChanged, and this stub has no such event.
        /// </summary>
        public int value { get; set; }

        public class OptionData
        {
            public OptionData(string text) => this.text = text;

            public string text { get; set; }
        }
    }
}

namespace UnityEngine.Events
{
    using System.Collections.Generic;

    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        /// <summary>
        /// Listeners are only stored: there is no Invoke, so unlike Unity's UnityEvent none of them
        /// is ever called.
        /// </summary>
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
    }
}

namespace UnityEngine.EventSystems
{
    using System.Collections.Generic;
    using UnityEngine.Events;

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public InputButton button { get; set; }

        public enum InputButton
        {
            Left,
            Right,
            Middle,
        }
    }

    public enum EventTriggerType
    {
        PointerClick,
    }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers { get; } = new List<Entry>();

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }
    }
}
