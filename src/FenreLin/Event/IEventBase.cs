namespace FenreLin.Event
{
    /// <summary>
    /// Listeners are identified by the listener object, so RemoveEventListener and
    /// RemoveAllEventListener must be given that same object. Both AddEventListener and
    /// RemoveEventListener return a bool. data in DispatchEvent defaults to null, so handlers must
    /// allow for a null payload.
    /// </summary>
    public interface IEventBase
    {
    /// <summary>
    /// 销毁事件系统
    /// </summary>
    void Dispose();
    /// <summary>
    /// 分发事件
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="data"></param>
    void DispatchEvent(object eventType, object data = null);
    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="listener"></param>
    /// <param name="function"></param>
    /// <returns></returns>
    bool AddEventListener(object eventType, object listener, EventFunction function);

    /// <summary>
    /// 移除事件监听
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="listener"></param>
    /// <returns></returns>
    bool RemoveEventListener(object eventType, object listener);
    /// <summary>
    /// 移除所有事件监听
    /// </summary>
    /// <param name="listener"></param>
    void RemoveAllEventListener(object listener);
    }
}
