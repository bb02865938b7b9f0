/*
 * Hosts BiometricIDServiceImpl as a WCF service and keeps the process running.
 */
using System.ServiceModel;
using System.Threading;
using RpBiometricIDServiceImpl;

namespace RpBiometricIDServiceImplHost
{
    class Program
    {
        static void Main(string[] args)
        {
            ServiceHost ms = new ServiceHost(typeof(BiometricIDServiceImpl));

            ms.Open();
            // A thread joining itself never returns, so Main blocks forever and the host stays
            // open.
            Thread.CurrentThread.Join();
        }
    }
}
