using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

/// <summary>
/// Text helpers of the game.
/// </summary>
public static class ZenretecTools
{
    private static readonly Regex richPart = new Regex("<(\\w+)[^>]*>(.*?)</\\1>");

    /// <summary>
    /// Splits a text into its plain part and the text of its first rich-text tag, e.g.
    /// "Well done<b>Next</b>" gives { "Well done", "Next" }; without a tag the second part is "".
    /// </summary>
    public static string[] GetStrFromRichText(string text)
    {
        Match match = richPart.Match(text);
        if (!match.Success)
        {
            return new string[] { text, "" };
        }
        return new string[] { text.Remove(match.Index, match.Length), match.Groups[2].Value };
    }

    /// <summary>
    /// The address to reach a server at and its family: an IPv4 or IPv6 address is kept as it is.
    /// </summary>
    public static void getIPType(string serverIp, string serverPort, out string newServerIp, out AddressFamily ipType)
    {
        newServerIp = serverIp;
        ipType = IPAddress.Parse(serverIp).AddressFamily;
    }
}
