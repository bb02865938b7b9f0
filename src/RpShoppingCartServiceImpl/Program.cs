/*
 * Hosts the shopping cart service in a console process until the process is killed.
 */
using System.Linq;
using System.ServiceModel;

namespace RpShoppingCartServiceImpl
{
    class Program
    {
        static void Main(string[] args)
        {
            ServiceHost svcHost = new ServiceHost(typeof(ShoppingCartServiceImpl));
            svcHost.Open();
            // A thread joining itself never returns, so this blocks forever and keeps the host
            // open.
            System.Threading.Thread.CurrentThread.Join();
        }
    }
}
