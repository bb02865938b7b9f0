using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// The Controller class for FormManageUpsells class
    /// </summary>
    public class ControllerManageUpsells : SetupKioskFormController, FormManageUpsells.IController
    {
        #region Members
        private LoggingHelper _logger;
        #endregion

        #region Constructor
        public ControllerManageUpsells(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("ControllerManageUpsells");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Called by the entering state. Needs to be defined although empty.
        /// </summary>
        public virtual void EnteringForm() { }

        /// <summary>
        /// Loads the Upsell list from Storage
        /// </summary>
        /// <returns></returns>
        public UpsellInfo[] LoadUpsells()
        {
            UpsellSettings settings = new UpsellSettings();
            return settings.LoadUpsellList();
        }

        /// <summary>
        /// Saves the given list of Upsells
        /// </summary>
        /// <param name="list"></param>
        public void SaveUpsells(UpsellInfo[] list)
        {
            UpsellSettings settings = new UpsellSettings();
            settings.SaveUpsellList(list);
        }
        #endregion

        #region Overrides
        public override void HandleAction()
        {
            base.HandleAction();
        }
        #endregion

    }
}
