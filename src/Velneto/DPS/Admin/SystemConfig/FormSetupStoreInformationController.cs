using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupStoreInformationController : Velneto.PM.GUIComponents.SetupKioskFormController, FormSetupStoreInformation.IController
    {
        public FormSetupStoreInformationController(Navigator navigator) : base(navigator)
        {
        }

        #region IController members
        public RetailerSettings.RetailerSettingsDefinition[] GetRetailerSettings()
        {
            return Velneto.PM.AppObjects.RetailerSettings.Available;
        }

        public bool isValid(string outstring, Velneto.PM.AppObjects.RetailerSettings.RetailerSettingsDefinition node)
        {
            return node.doValidateClass(outstring, node);
        }
        public void postProcess(string outstring, Velneto.PM.AppObjects.RetailerSettings.RetailerSettingsDefinition node)
        {
            node.doPostProcess(outstring, node);
        }
        
        public void CancelBtnClicked()
        {
            // Don't know what (if anything) we might do differently on the Retailer form,
            // So just punting here until the concept takes off.
            base.HandlePrevious();
        }

        public void SaveBtnClicked()
        {
            // Don't know what (if anything) we might do differently on the Retailer form,
            // So just passing this one up the chain, for now, mainly b/c we have to
            // play nice in the Show.
            base.HandlePrevious();
        }    
        #endregion
    }
}
