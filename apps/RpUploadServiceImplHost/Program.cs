/*
 * Starts a WCF host for the upload service, then blocks forever so it keeps serving.
 */
using System.Linq;

namespace RpUploadServiceImplHost
{
    class Program
    {
        static void Main(string[] args)
        {
            var host = new System.ServiceModel.ServiceHost(typeof(RpUploadServiceImpl.UploadServiceImpl));
            host.Open();
            // A thread joining itself never returns, so the process stays alive and the host is
            // never closed.
            System.Threading.Thread.CurrentThread.Join();
        }
    }
}
