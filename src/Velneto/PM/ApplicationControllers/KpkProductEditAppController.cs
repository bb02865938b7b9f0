using System;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class KpkProductEditAppController : ApplicationControllerBase
    {
        public KpkProductEditAppController()
            : base()
        {
        }

        // Added to support MMDs auto-updating of the color mode menu state based on pshk availability.
        // This is a nasty hack to work around the Workflow logic, which only queries the Availability of
        // an item when a state option is to be enabled.  In this instance, we need to repeatedly query
        // if the state should be available.  In effect, we need to dynamically alter the list of options.
        // To get around this, we're turning this getavailability method into one that returns enabled
        // always, and we're simulating the MenuItemAvailable controller.
        public override Availability GetAvailability(ISettingsSource settings)
        {
            _settings = settings;
            return Availability.Enabled;
        }
        public override void TaskInitialize(Guid taskId)
        {
            Availability availability = Velneto.PM.KioskMenuManagement.KioskMenuManager.Mgr.GetMenuItemAvailability(CrashCheckpointSupport.Instance.ComputeProductEditTask());
            base.TaskInitialize(taskId);
        }

        protected override void SetStateValues(State state)
        {
            CrashCheckpointSupport.Instance.RestoreStateValues(state);
        }

    }
}
