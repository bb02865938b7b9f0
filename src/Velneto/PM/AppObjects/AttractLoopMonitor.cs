using System.Diagnostics;

namespace Velneto.PM.AppObjects
{
    /// <summary>The attract loop's external process while it runs, so that others can see it and stop it.</summary>
    public class AttractLoopMonitor
    {
        private static Process _attractLoopProcess;

        public static Process AttractLoopProcess
        {
            get { return _attractLoopProcess; }
            set { _attractLoopProcess = value; }
        }

        public static bool AttractLoopRunning
        {
            get
            {
                Process process = _attractLoopProcess;
                return process != null && !process.HasExited;
            }
        }

        public static void KillAttractLoop()
        {
            Process process = _attractLoopProcess;
            if (process != null && !process.HasExited)
                process.Kill();
        }
    }
}
