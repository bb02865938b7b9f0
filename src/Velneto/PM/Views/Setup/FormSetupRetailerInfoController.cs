/*
 * Serves the retailer-info setup form by handing it the available retailer setting definitions and
 * routing each entered value back to its own definition for checking and post-processing.
 */
using Velneto.PM.GUIComponents;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupRetailerInfoController : SetupKioskFormController, FormSetupRetailerInfo.IController
    {
        public FormSetupRetailerInfoController(Navigator navigator)
        : base(navigator)
        {  
        }


        #region IController implementations

        public RetailerSettings.RetailerSettingsDefinition[] GetRetailerSettings()
        {
            return RetailerSettings.Available;
        }
        /// <summary>
        /// Validation lives on the definition itself, and the node is also passed to its own method
        /// as the second argument.
        /// </summary>
        public bool isValid(string outstring, RetailerSettings.RetailerSettingsDefinition node)
        {
            return node.doValidateClass(outstring, node);
        }
        public void postProcess(string outstring, RetailerSettings.RetailerSettingsDefinition node)
        {
            node.doPostProcess(outstring, node);
        }
        /// <summary>
        /// Virtual, so a derived controller can replace the sync run here.
        /// </summary>
        public virtual void finalPostProcess()
        {
            new RetailerInfoSyncHelper().Sync2();
        }

        #endregion
    }


}
