using System;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Helpers around the end of the application: a restart (through SystemManagementUtils), the shutdown event that
    /// lets other parts of the application close their work, and a memory clean-up after large image work.
    /// </summary>
    public static class ShutdownHelper
    {
        /// <summary>Raised by RaiseShutdownEvent when the operator shuts the system down.</summary>
        public static event EventHandler ShuttingDown;

        public static void Restart()
        {
            SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
        }

        public static void RaiseShutdownEvent()
        {
            EventHandler handler = ShuttingDown;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }

        public static void CleanupMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
