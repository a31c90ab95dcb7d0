// A plain stand-in for the Unity engine (UnityEngine.Events, UnityEngine.EventSystems): events with
// listeners, and the pointer and drag messages the host sends to the object a user touches.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// An exception thrown by a listener is logged and the other listeners still run.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                EventSystems.ExecuteEvents.guard(() => call());
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                EventSystems.ExecuteEvents.guard(() => call(arg0));
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// How far the pointer moved since the last drag message.
        /// </summary>
        public Vector2 delta;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
    }

    public static class ExecuteEvents
    {
        /// <summary>
        /// Sends the message to every handler of type T on the object, the nearest one up the tree
        /// that has any, as the event system does; returns that object, or null.
        /// </summary>
        public static GameObject ExecuteHierarchy<T>(GameObject target, Action<T> functor) where T : IEventSystemHandler
        {
            for (Transform current = target.transform; current != null; current = current.parent)
            {
                T[] handlers = current.gameObject.GetComponents<T>();
                if (handlers.Length > 0)
                {
                    foreach (T handler in handlers)
                    {
                        guard(() => functor(handler));
                    }
                    return current.gameObject;
                }
            }
            return null;
        }

        internal static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
