// Stand-in for Apple's Bonjour DNS-SD COM library: the service, event-manager and TXT-record types; browses and registers nothing.
namespace Bonjour
{
    public delegate void _IDNSSDEvents_ServiceRegisteredEventHandler(DNSSDService service, DNSSDFlags flags, string name, string regtype, string domain);
    public delegate void _IDNSSDEvents_OperationFailedEventHandler(DNSSDService service, DNSSDError error);
    public class DNSSDEventManager
    {
        public event _IDNSSDEvents_ServiceRegisteredEventHandler ServiceRegistered;
        public event _IDNSSDEvents_OperationFailedEventHandler OperationFailed;
    }
    public enum DNSSDFlags
    {
    }
    public class DNSSDRRClass
    {
    }
    public class DNSSDRRType
    {
    }
    public class DNSSDService
    {
        public string Name { get; private set; }
        public string RegType { get; private set; }
        public ushort Port { get; private set; }
        public bool Stopped { get; private set; }
        /// <summary>
        /// Unlike Bonjour, which advertises the service and reports ServiceRegistered, this stub
        /// advertises nothing, raises no event and only keeps name, type and port.
        /// </summary>
        public DNSSDService Register(DNSSDFlags flags, uint ifIndex, string name, string regtype, string domain, string host, ushort port, TXTRecord record, DNSSDEventManager eventManager)
        {
            return new DNSSDService { Name = name, RegType = regtype, Port = port };
        }
        public void Stop()
        {
            Stopped = true;
        }
    }
    public class TXTRecord
    {
    }
}
