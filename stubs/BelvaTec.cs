// Stand-in for the parts of the Dart secure-socket COM type library (BelvaTec, 110_Dart) that its interop files lack: the coclass, certificate and event interfaces they name.
namespace BelvaTec
{
    public interface Certificate
    {
    }
    public interface CertificateStore
    {
    }
    public interface DartStream
    {
    }
    public interface SecureChildren
    {
    }
    public interface SecureServer
    {
    }
    public interface SecureTcp
    {
    }
    public interface _ISecureServerEvents_Event
    {
    }
    public interface _ISecureTcpEvents_Event
    {
    }
}
