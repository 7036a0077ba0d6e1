/// <summary>The CTF UDP packets received, to the listeners of their state ((short)DataPackageState).</summary>
public class CTFUdpDataEventDispatcher : EventDispatcher
{
    private static CTFUdpDataEventDispatcher instance;

    public static new CTFUdpDataEventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CTFUdpDataEventDispatcher();
            }
            return instance;
        }
    }
}
