/// <summary>
/// One entry of the server chooser: the name shown and the measured socket server.
/// </summary>
public class ChooseServerTempClass
{
    public string name;
    public ServerHostManager.SocketHostTempClass data;

    public ChooseServerTempClass(string name, ServerHostManager.SocketHostTempClass data)
    {
        this.name = name;
        this.data = data;
    }
}
