/*
 * Shared state for derived handlers: listener context, server, command string and command queue.
 */
using System.Net;
namespace Velneto.RetailPlatform.HttpProxyIPR
{
    public class PutGetBase
    {
        protected HttpListenerContext _context;
        protected HttpServer _httpServer;
        protected string _command;
        protected CommandQueue _cq;
    }
}
