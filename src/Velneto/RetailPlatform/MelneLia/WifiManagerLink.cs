using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;

namespace Velneto.RetailPlatform.MelneLia {
    public class WifiManagerLink {
        public delegate void EventListener(WIFI_EVENT e);

        private ChannelFactory<IWifiManagerBase> channel = null;
        private IWifiManagerBase wifiManager = null;
        public const string PipePath = "net.pipe://localhost/wifimanager";
        public const string PipeName = "wm";
        private Thread eventPollThread = null;

        // Tries to create and return a proxy for the wifi manager
        // First, it tries to connect to the manager via the wm pipe
        // If it can't find the wifi_manager, it fires off the wifi_service and tries 1 time per 1/2 second, to a max of 10
        public IWifiManagerTest GetManager(EventListener listener, bool pause) {
            try {
                // A proxy from CreateChannel does not connect until its first call, so a missing
                // service surfaces as the exception from RegisterClient inside getManager.
                getManager(listener, pause);
                return wifiManager;
            }
            catch {
                // launchService reports success once the process starts, not once its pipe
                // listens, so up to 10 more attempts follow with 500 ms sleeps between them.
                if (launchService()) {
                    for (int i = 0; i < 10; i++) {
                        try {
                            getManager(listener, pause);
                            return wifiManager;
                        }
                        catch {
                        }
                        Thread.Sleep(500);
                    }
                }
            }
            // Reached when the service could not be started or all retries failed; callers must
            // handle null.
            wifiManager = null;
            channel = null;
            return null;
        }

        public IWifiManagerTest GetManager(EventListener listener) {
            return GetManager(listener, false);
        }

        // Unregisters the client and frees the proxy object
        // Do this when you are done with the manager
        public void Release() {
            if (wifiManager != null) {
                // Errors are swallowed so Release still works after the service has gone away, as
                // when the poll thread calls it after a failed GetEvents.
                try {
                    wifiManager.UnregisterClient(Process.GetCurrentProcess().Id);
                }
                catch {
                }
                wifiManager = null;
            }
            if (channel != null) {
                try {
                    channel.Close();
                }
                catch {
                }
                channel = null;
            }
        }

        // Retrieves the wifi_manager log list
        // This is useful for diagnostics
        public List<string> GetLog() {
            if (wifiManager != null) {
                try {
                    return wifiManager.GetLog(Process.GetCurrentProcess().Id);
                }
                catch {
                }
            }
            return null;
        }

        private void eventPollFunction(object data) {
            if (data == null) return;
            EventListener listener = (EventListener)data;
            while (true) {
                Thread.Sleep(1000);
                if (wifiManager == null) return;
                int events = 0;
                try {
                    events = wifiManager.GetEvents(Process.GetCurrentProcess().Id);
                }
                catch {
                    // After Release, events stays 0 and the next pass finds wifiManager null and
                    // returns.
                    Release();
                }
                int bit = 1;
                // Clears each handled bit and stops once none remain, so 0x05 yields
                // ADAPTER_CHANGE then ACCESS_POINT_SCAN.
                while (events != 0) {
                    if ((events & bit) != 0) {
                        listener((WIFI_EVENT)(byte)(events & bit));
                        events &= ~bit;
                    }
                    bit <<= 1;
                }
            }
        }

        private void getManager(EventListener listener, bool pause) {
            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            EndpointAddress address = new EndpointAddress(PipePath + '/' + PipeName);
            channel = new ChannelFactory<IWifiManagerBase>(binding, address);
            wifiManager = channel.CreateChannel();

            if (wifiManager != null) {
                // Register this process with IWifiManager

                wifiManager.RegisterClient(Process.GetCurrentProcess().Id);
                wifiManager.Pause = pause;
                // Waits up to 60 × 500 ms (about 30 seconds) for ServiceReady, breaking on the
                // first pass when pause is set; it returns normally even if the service never
                // becomes ready.
                for (int i = 0; i < 60; i++) {
                    if (wifiManager != null && (wifiManager.ServiceReady || pause)) break;
                    Thread.Sleep(500);
                }

                // Fire off the event polling thread

                if (listener != null) {
                    // A new poll thread starts on each successful connect, and none when listener
                    // is null.
                    eventPollThread = new Thread(eventPollFunction);
                    eventPollThread.Name = "Wifi Event Poll";
                    eventPollThread.Start(listener);
                }
            }
        }

        private bool launchService() {
            using (System.Diagnostics.Process launcher = new System.Diagnostics.Process()) {
                launcher.StartInfo.FileName = "Velneto.RetailPlatform.WifiManagerService.exe";
                launcher.StartInfo.Arguments = "link";
                launcher.StartInfo.UseShellExecute = false;
                launcher.StartInfo.CreateNoWindow = true;
                try {
                    launcher.Start();
                }
                catch {
                    // A start failure, such as the executable not being found, makes GetManager
                    // skip the retries and return null.
                    return false;
                }
            }
            return true;
        }
    }
}
