/*
 * Callback type that IEventBase.AddEventListener registers, taking one EventMessage argument.
 */
namespace FenreLin.Event
{
    public delegate void EventFunction(EventMessage info);
}
