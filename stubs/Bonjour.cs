// Stand-in for Apple's Bonjour DNS-SD COM library: the service, event-manager and TXT-record types; browses and registers nothing.
namespace Bonjour
{
    public class DNSSDEventManager
    {
    }
    public class DNSSDFlags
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
    }
    public class TXTRecord
    {
    }
}
