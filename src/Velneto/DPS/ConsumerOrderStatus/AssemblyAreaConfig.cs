using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// The assembly area settings of a multi-head order station (configuration set MH2AssemblyArea): whether the
    /// station follows the orders of the remote job processing machine (off unless set), how often it asks for them
    /// (milliseconds) and the names of that machine's tasks that mean an order is being assembled (comma separated).
    /// </summary>
    public class AssemblyAreaConfig
    {
        private const string CFG_SET = "MH2AssemblyArea";
        private static readonly AssemblyAreaConfig _instance = new AssemblyAreaConfig();

        public static AssemblyAreaConfig Instance
        {
            get { return _instance; }
        }

        public bool AssemblyAreaEnabled
        {
            get { return Cfg.GetBool(CFG_SET, "AssemblyAreaEnabled", false); }
        }

        public int RemoteOrderRefreshRate
        {
            get { return Cfg.GetInt(CFG_SET, "RemoteOrderRefreshRate", 5000); }
        }

        public List<string> RemoteOrderInProgressTasks
        {
            get
            {
                return Cfg.GetString(CFG_SET, "RemoteOrderInProgressTasks", "")
                    .Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
            }
        }
    }
}
