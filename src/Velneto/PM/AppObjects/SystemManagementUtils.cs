using System.IO;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Turns the kiosk off as the operator chose. It first leaves {config}\OrderlyShutdown.txt,
    /// which tells the next start-up that this one ended in order, then ends the application once the
    /// caller's own event has run (its screen goes on to its next view first).
    /// Turning off or restarting the PC itself is left to the machine.
    /// </summary>
    public class SystemManagementUtils
    {
        public static void ShutDown(ShutDownOption option)
        {
            LoggingHelper log = new LoggingHelper("SystemManagementUtils");
            log.LogInfo("ShutDown: {0}", option);
            try
            {
                File.WriteAllText(PathAccessor.Qualify("{config}") + @"\OrderlyShutdown.txt", option.ToString());
            }
            catch (IOException e)
            {
                log.LogErr("ShutDown: cannot write OrderlyShutdown.txt: {0}", e.Message);
            }
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            if (context != null) context.Post(delegate { Application.Exit(); }, null);
            else Application.Exit();
        }
    }
}
