/*
 * Gives the advanced grouping form two operations, both passed straight to MultiheadHelper:
 * looking up a named system's group, and removing a slot together with the controller's inherited
 * GroupCode.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;


namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class ControllerGroupingAdvanced : ControllerGrouping, FormSetupGroupingAdvanced.IController, FormSetupGrouping.IController
    {
        Velneto.RetailPlatform.Logging.LoggingHelper _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerGroupingAdvanced");
        public ControllerGroupingAdvanced(Navigator navigator)
            : base(navigator)
        {
        }

        #region View pass-through functions
        public void ContactSystem(string systemName, out bool found, out string group)
        {
            found = false;

            // The helper also returns a slot number, but it stays local; only found and group
            // reach the caller.
            int slot;
            found = MultiheadHelper.GetSlotData(systemName, out slot, out group);
            
        }

        public void EraseSlot(int slot)
        {
            MultiheadHelper.RemoveSlot(slot, GroupCode);
        }
        #endregion View pass-through functions
    }
}
