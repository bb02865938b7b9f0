using System.Threading;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.MessageServices
{
    class Program
    {
        static void Main(string[] args)
        {
            // first see if we're already running...
            if (ProcessHelper.IAmAlreadyRunning)
            {
                return;
            }

            OrderMessageSender.Start();

            // wait until we're being shut down...
            // Block current Thread to wait until Thread.CurrentThread.Interrupt() is called
            Thread.CurrentThread.Join();
        }
    }
}
