/*
 * Hosts WifiManager as a WCF service on a local named pipe, then keeps the process alive for as
 * long as WifiManager reports that it is running. Once a second it posts an Enter keypress to the
 * process's main window, if one exists, and the host is closed when the loop ends or any exception
 * is swallowed.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.WifiManagerInterface;
using System.Diagnostics;
using Velneto.RetailPlatform.RpCommonCode;
using System.Threading;

namespace Velneto.RetailPlatform.MelneLia
{
    class Program
    {

        [DllImport("User32.dll")]
        public static extern int PostMessage(int hWnd, int Msg, int wParam, uint lParam);

        static void Main(string[] args)
        {
            ProcessHelper.FindAndKillProcess(null, false); // remove any leftover processes

            ServiceHost svc = null;
            // The arguments are set before the host opens, so they are in place before any client
            // call can reach a WifiManager instance.
            WifiManager.startArgs = args;
            try
            {
                svc = new ServiceHost(typeof(WifiManager), new Uri("net.pipe://localhost/wifimanager"));
                svc.AddServiceEndpoint(typeof(IWifiManagerBase), new NetNamedPipeBinding(), "wm");
                svc.Open();

                while (WifiManager.IsRunning())
                {
                    int hWnd = (int)Process.GetCurrentProcess().MainWindowHandle;
                    String title = Process.GetCurrentProcess().MainWindowTitle;
                    if (hWnd != 0)
                    {
                        const int WM_KEYDOWN = 0x100;
                        Log.logLine("Closing window: {0} {1}", hWnd, title);
                        // A wParam of 13 is the Enter virtual key. PostMessage queues the message
                        // and returns without waiting for the window to handle it.
                        PostMessage(hWnd, WM_KEYDOWN, 13, 0);
                    }
                    Thread.Sleep(1000);
                }
            }
            catch {}

            finally
            {
                // svc stays null if the ServiceHost constructor throws, so Close is called only on
                // a host that was created.
                if (svc != null)
                {
                    svc.Close();
                }
            }

        }
    }
}
