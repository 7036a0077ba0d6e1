namespace FenreLin.Event
{
    /// <summary>
    /// One registration: the listener object and the function it added for an event type.
    /// </summary>
    public class EventListener
    {
        public string EventType;
        public object Listener;
        public EventFunction Function;

        public EventListener(string eventType, object listener, EventFunction function)
        {
            EventType = eventType;
            Listener = listener;
            Function = function;
        }
    }
}
