namespace FenreLin.Event
{
    /// <summary>
    /// What a listener receives: the event type, its registration and the data dispatched
    /// (one object in Data, or several in NewData).
    /// </summary>
    public class EventMessage
    {
        public string EventType { get; private set; }
        public EventListener Target { get; private set; }
        public object Data { get; private set; }
        public object[] NewData { get; private set; }

        public int Length
        {
            get { return NewData == null ? 0 : NewData.Length; }
        }

        public EventMessage(string eventType, EventListener target, object[] newData)
        {
            EventType = eventType;
            Target = target;
            NewData = newData;
        }

        public EventMessage(EventListener target, string eventType, object data)
        {
            Target = target;
            EventType = eventType;
            Data = data;
        }

        public bool CheckData()
        {
            return Data != null;
        }

        public T Read<T>()
        {
            return (T)Data;
        }

        public bool CheckNewData()
        {
            return NewData != null && NewData.Length > 0;
        }
    }
}
