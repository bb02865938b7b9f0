using System.Threading;
using System.Net;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;



namespace Velneto.RetailPlatform.HttpProxyIPR
{
    public class LauncherBase
    {
        // Returns the status so the upper layer can report exceptions if any

        public bool IsStarted()
        {
            bool bstatus = false;

            if (_listener != null)
                bstatus = true;

            return bstatus;
        }

        // -- member variables
        protected HttpServer _httpServer;
        protected HttpListener _listener;
        protected Thread _listenerThread;
        protected CommandQueue _cq; // the container for queued commands
    }
}
