using System;

/// <summary>
/// A server's host and port, with where it stands and how much it is preferred.
/// </summary>
[Serializable]
public class IP_Port
{
    public string host;
    public int port;
    public string abbr;
    public string city;
    public string country;
    public int weight;

    public IP_Port()
    {
    }

    public IP_Port(string host, int port)
    {
        this.host = host;
        this.port = port;
    }

    public override string ToString()
    {
        return host + ":" + port;
    }
}
