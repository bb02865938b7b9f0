/*
 * Hosts two WCF services in one console process, opening both hosts and then blocking the main
 * thread so they keep serving requests.
 */
using System.ServiceModel;
using System.Threading;

namespace ContentServiceHost
{
    class Program
    {
        static void Main(string[] args)
        {
            ServiceHost contentService = new ServiceHost(typeof(Velneto.RetailPlatform.ContentService.ContentService));
            ServiceHost writableDesignsService = new ServiceHost(typeof(Velneto.RetailPlatform.WritableDesignsService.WritableDesignsService));

            contentService.Open();
            writableDesignsService.Open();

            // A thread joining itself waits forever, so this keeps the process alive.
            Thread.CurrentThread.Join();
        }
    }
}
