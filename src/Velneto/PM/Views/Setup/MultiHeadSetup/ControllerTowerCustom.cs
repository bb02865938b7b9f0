using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Setup.MultiHeadSetup;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// Controller for the tower cabinet custom setup form.
    /// </summary>
    public class ControllerTowerCustom : Velneto.PM.GUIComponents.SetupKioskFormController, FormSetupTowerCustom.IController
    {
        Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        Velneto.PM.AppObjects.CabinetSettings cabsets;
        string[][] cabdevs;

        public ControllerTowerCustom(Navigator navigator)
            : base(navigator)
        {

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerTowerCustom");
        }

        #region IController Members

        /// <summary>
        /// Called when associated form is entered.
        /// </summary>
        public virtual void EnteringForm()
        {
            cabsets = Velneto.PM.AppObjects.CabinetSettings.Instance;
            cabdevs = cabsets.Devices;
        }

        public string[][] CabinetConfig
        {
            get { return cabdevs; }
            set { cabdevs = value; }
        }

        public override void HandleAction()
        {
            cabsets.Devices = cabdevs;
            cabsets.SaveDevices();
            base.HandleAction();
        }

        /// <summary>
        /// Text of Navigator Action value indicating
        /// next item in workflow
        /// </summary>
        protected override string ActionNavigateValue
        {
            get { return "continue"; }
        }

        #endregion

    }
}
