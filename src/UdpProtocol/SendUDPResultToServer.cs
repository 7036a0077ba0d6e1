using System.Collections.Generic;

namespace UdpProtocol
{
    /// <summary>The UDP server a user's game took, reported to the web API.</summary>
    public class SendUDPResultToServer
    {
        public int user_id;
        public List<UDPResult> udp_list = new List<UDPResult>();
    }

    public class UDPResult
    {
        public string gameType;
        public string tcp_host;
        public string udp_host;
        public int delay;
    }
}
