/*
 * Controller for the wide format options screen that reads and writes the print limit directly on
 * the shared PosterSettings instance. EnteringForm takes a snapshot of the limit and its maximum
 * and clears the dirty flag. ChangesMade reports whatever value was last assigned to it.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupWideFormatOptionsController : SetupKioskFormController, FormSetupWideFormatOptions.IController
    {
        #region Private Data Members
        private LoggingHelper _logger;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupWideFormatOptionsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupWideFormatOptionsController");
        }
        #endregion

        #region FormSetupWideFormatOptions methods

        private int printLimit; 
        private int maxPrintLimit;
        private bool _dirty = false;

        public virtual void EnteringForm()
        {
            printLimit = Velneto.PM.AppObjects.PosterSettings.Instance.WideFormatPrintLimit;
            // getMaxPrintLimit returns this snapshot, so a later change to the maximum in
            // PosterSettings is not seen until the form is entered again.
            maxPrintLimit = PosterSettings.Instance.WideFormatPrintLimitMaximum;
            _dirty = false;
        }

        public virtual int getPrintLimit()
        {
            // Reads PosterSettings on every call rather than the snapshot, so the result reflects
            // setPrintLimit at once.
            return PosterSettings.Instance.WideFormatPrintLimit;
        }

        public virtual int getMaxPrintLimit()
        {
            return maxPrintLimit;
        }

        public virtual void setPrintLimit(int newLimit)
        {
            // Writes straight to PosterSettings and leaves _dirty unchanged, so ChangesMade
            // changes only through its own setter.
            PosterSettings.Instance.WideFormatPrintLimit = newLimit;
        }

        public virtual bool saveAllSettings()
        {
            return true;
        }

        public virtual bool ChangesMade
        {
            get { return _dirty; }
            set { _dirty = value; }
        }
        #endregion

    }
}
