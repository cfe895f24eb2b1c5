// Engine stand-in (not Unity): events with listeners, and the pointer events that the host hands on.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        // The listeners to call now: one whose target object has been destroyed is skipped.
        internal Delegate[] Live()
        {
            return listeners.FindAll(d => !(d.Target is Object o) || o != null).ToArray();
        }

        // A copy for a cloned object, its listeners pointed at the clone where they target the original.
        internal UnityEventBase Copy(Func<Delegate, Delegate> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            // Listeners added with AddListener are carried into the copy here. Unity keeps only
            // persistent listeners when instantiating, so a cloned event starts without runtime
            // ones.
            copy.listeners = listeners.ConvertAll(d => remap(d));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in Live())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Live())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public enum EventTriggerType
    {
        PointerDown,
        PointerUp,
        BeginDrag,
        Drag,
        EndDrag
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
