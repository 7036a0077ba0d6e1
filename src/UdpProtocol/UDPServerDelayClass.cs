namespace UdpProtocol
{
    /// <summary>
    /// The result of pinging one UDP server: the average delay in ms (999 when none came back),
    /// the host and port, and how many pings went out and came back.
    /// </summary>
    public class UDPServerDelayClass
    {
        public int delay;
        public string hostName;
        public int port;
        public int sendCount;
        public int backCount;

        public UDPServerDelayClass(int delay, string hostName, int port, int sendCount, int backCount)
        {
            this.delay = delay;
            this.hostName = hostName;
            this.port = port;
            this.sendCount = sendCount;
            this.backCount = backCount;
        }

        /// <summary>Unavailable when no ping came back; else excellent below 100 ms, available below 200 ms, bad above.</summary>
        public UDPServerLevel getDelayLevel()
        {
            if (backCount <= 0 || delay >= 999)
            {
                return UDPServerLevel.unavailable;
            }
            if (delay < 100)
            {
                return UDPServerLevel.excellent;
            }
            if (delay < 200)
            {
                return UDPServerLevel.available;
            }
            return UDPServerLevel.bad;
        }
    }
}
