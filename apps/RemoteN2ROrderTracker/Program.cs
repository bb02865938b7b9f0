/*
 * Starts the order tracker only when no other instance of it is running.
 */
using Velneto.RetailPlatform.RpCommonCode;
using System.Threading;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker
{
    class Program
    {
        static void Main(string[] args)
        {
            if (ProcessHelper.IAmAlreadyRunning)
            {
                return;
            }

            RemoteN2ROrderTracker.Start();

            // Joining its own thread never returns, so the process stays alive.
            Thread.CurrentThread.Join();
        }
    }
}
