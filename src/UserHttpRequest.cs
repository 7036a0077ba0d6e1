using System;

/// <summary>
/// One queued web request: its JSON body and the callbacks that get the reply; requests with the
/// same body share one entry and their callbacks are combined.
/// </summary>
[Serializable]
public class UserHttpRequest
{
    public string json;
    public PhpManager.DownloadSuccessful _DownloadSuccessful;
}
