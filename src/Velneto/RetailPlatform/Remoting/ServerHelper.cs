using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Remoting
{
    /// <summary>
    /// Publishes a MarshalByRefObject type as a well-known remoting object on a TCP port, so that
    /// clients reach it at tcp://computer:port/uri.
    /// </summary>
    public class ServerHelper
    {
        private static readonly LoggingHelper _logger = new LoggingHelper("ServerHelper");
        private TcpChannel _channel;

        /// <summary>
        /// True: each call gets a new object (SingleCall); false: one object serves all calls (Singleton).
        /// </summary>
        public bool RunAsSingleCall { get; set; }

        public bool SetProxyObject(int port, string objectUri, Type objectType)
        {
            try
            {
                if (_channel == null || ChannelServices.GetChannel("tcp" + port) == null)
                {
                    IDictionary properties = new Hashtable();
                    properties["port"] = port;
                    properties["name"] = "tcp" + port;
                    _channel = new TcpChannel(properties, null, null);
                    ChannelServices.RegisterChannel(_channel, false);
                }
                RemotingConfiguration.RegisterWellKnownServiceType(objectType, objectUri,
                    RunAsSingleCall ? WellKnownObjectMode.SingleCall : WellKnownObjectMode.Singleton);
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("ServerHelper.SetProxyObject({0}, \"{1}\", {2}) failed: {3}", port, objectUri, objectType, e.Message);
                return false;
            }
        }
    }
}
