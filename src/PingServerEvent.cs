/// <summary>
/// Events of the server chooser, dispatched through PingServerManager; the name is the event type.
/// </summary>
public enum PingServerEvent
{
    CloseCP,
    HidePingServer,
    InstanceServersList,
    OpenCP,
    RefreshOver,
    ShowChooseServer,
    ShowFastServerImage,
    ShowPSUI,
    StartPSInit
}
