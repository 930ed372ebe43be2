// Stand-in for Unity's pointer events (UnityEngine.EventSystems: event data, handler interfaces, EventTrigger)
// and for its callback types (UnityEngine.Events: UnityAction, UnityEvent).
// The host delivers a pointer event by walking from the object under the pointer up through its parents:
// the first active component implementing the handler interface takes the event.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>A callback without arguments.</summary>
    public delegate void UnityAction();

    /// <summary>A callback with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A list of callbacks without arguments, called in the order they were added.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null) _listeners.Add(call);
        }

        /// <summary>Removes one registration of the callback (the last one added).</summary>
        public void RemoveListener(UnityAction call)
        {
            int i = _listeners.LastIndexOf(call);
            if (i >= 0) _listeners.RemoveAt(i);
        }

        /// <summary>Calls every listener; listeners added or removed during the call take effect next time.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray()) call();
        }
    }

    /// <summary>A list of callbacks taking one argument, called in the order they were added.</summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            if (call != null) _listeners.Add(call);
        }

        /// <summary>Removes one registration of the callback (the last one added).</summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            int i = _listeners.LastIndexOf(call);
            if (i >= 0) _listeners.RemoveAt(i);
        }

        /// <summary>Calls every listener; listeners added or removed during the call take effect next time.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Data passed with an event.</summary>
    public class BaseEventData
    {
    }

    /// <summary>Data passed with a pointer (mouse or finger) event.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Which mouse button the event is about.</summary>
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        /// <summary>Screen position of the pointer in pixels, from the bottom-left corner.</summary>
        public Vector2 position { get; set; }

        public InputButton button { get; set; } = InputButton.Left;
    }

    /// <summary>Marker of the interfaces that receive events.</summary>
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Kinds of events an EventTrigger entry can listen to, in Unity's order.</summary>
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16
    }

    /// <summary>
    /// A component that forwards the pointer events its object receives to the callbacks of its entries
    /// whose eventID matches. Subclasses may override the handler methods.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        /// <summary>The callbacks of one entry.</summary>
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        /// <summary>One kind of event and the callbacks it calls.</summary>
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        /// <summary>The entries; null until someone creates the list.</summary>
        public List<Entry> triggers;

        /// <summary>Calls the callbacks of every entry with this eventID, in list order.</summary>
        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            if (triggers == null) return;
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry != null && entry.eventID == id && entry.callback != null)
                    entry.callback.Invoke(eventData);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerDown, eventData);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerUp, eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerClick, eventData);
        }

        /// <summary>
        /// A copy made by Instantiate gets its own list of entries (same event kinds); as in Unity, callbacks
        /// added at run time with AddListener are not carried over to the copy.
        /// </summary>
        protected internal override void OnCloned()
        {
            base.OnCloned();
            if (triggers == null) return;
            List<Entry> copy = new List<Entry>(triggers.Count);
            foreach (Entry entry in triggers)
            {
                if (entry == null) continue;
                copy.Add(new Entry { eventID = entry.eventID });
            }
            triggers = copy;
        }
    }
}
