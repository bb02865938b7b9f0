using System;
using System.Net.NetworkInformation;

namespace MhuLib
{
    public class NetUtil
    {
        // Method:      Ping

        // Description: true when the host answers an ICMP echo; a name that doesn't resolve or a host that
        //              doesn't answer is just 'false'.

        // *****************************************************************
        public static bool Ping(string hostName)
        {
            try
            {
                using (Ping pinger = new Ping())
                {
                    PingReply reply = pinger.Send(hostName, PING_TIMEOUT_MS);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private const int PING_TIMEOUT_MS = 3000;
    }
}
