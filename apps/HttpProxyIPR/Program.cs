/*
 * Allows a single running copy: a named mutex gates startup, and only the copy that acquires it
 * starts the HttpServer listeners.
 */
using System;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    class Program
    {
        static Mutex mutex = new Mutex(true, "{0A7DF331-6292-4053-AAE8-34692C77121F}");
        [STAThread]
        static void Main(string[] args)
        {
            LoggingHelper logHelper = new LoggingHelper("HttpProxyIPR");
            // A zero timeout makes this a non-blocking check, so a second copy logs an error and
            // exits at once instead of waiting.
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                logHelper.LogInfo("Starting HttpServer and calling its LaunchListeners method.");
                HttpServer httpServer = new HttpServer();
                httpServer.LaunchListeners();
                logHelper.LogInfo("HttpProxyIPR is shutting down.");
            }
            else
            {
                logHelper.LogErr("There is already an HttpProxyIPR running.");
            }
        }
    }
}
