/*
 * Each component forwards every call to its own private EventDispatcher rather than the shared
 * Instance. Events dispatched on this component therefore reach only the listeners added to it.
 */
using UnityEngine;

namespace FenreLin.Event
{
    /// <summary>
    /// A MonoBehaviour with its own event table; destroying it drops every listener.
    /// </summary>
    public class MonoEventBase : MonoBehaviour, IEventBase
    {
        private readonly EventDispatcher events = new EventDispatcher();

        public void Dispose()
        {
            events.Dispose();
        }

        public void DispatchEvent(object eventType, object data = null)
        {
            events.DispatchEvent(eventType, data);
        }

        public bool AddEventListener(object eventType, object listener, EventFunction function)
        {
            return events.AddEventListener(eventType, listener, function);
        }

        public bool RemoveEventListener(object eventType, object listener)
        {
            return events.RemoveEventListener(eventType, listener);
        }

        public void RemoveAllEventListener(object listener)
        {
            events.RemoveAllEventListener(listener);
        }

        /// <summary>
        /// A subclass that overrides this method must call the base version, or its listeners are
        /// not cleared when the object is destroyed.
        /// </summary>
        protected virtual void OnDestroy()
        {
            Dispose();
        }
    }
}
