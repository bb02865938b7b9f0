/*
 * Reuses the CD add-to-order kiosk form for DVDs and, each time the view is activated, sets its
 * button, message and index-print controls. The message key comes from an optional navigator
 * attribute with a fallback, and the auto-dismiss timer is started after the controls are
 * configured.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
    /// <summary>
    /// Summary description for FormAddDVDToOrder.
    /// </summary>
    public class FormAddDVDToOrder : Velneto.PM.Views.Output.CD.FormAddCDtoOrder
    {
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = new LoggingHelper("FormAddDVDToOrder");
        /// <summary>
        /// Kept so activation can read the navigator attribute; the same settings are also passed
        /// to the base form.
        /// </summary>
        private ViewSettings _viewSettings;

        public FormAddDVDToOrder(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this._viewSettings = viewSettings;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public override void KioskViewActivated()
        {
            this.allButton.DatabaseKey = "FormSelectMakeCDOptions.Archive";
            this.selectedButton.DatabaseKey = "FormSelectMakeCDOptions.Custom";

            string textKeyName = this._viewSettings.Navigator.GetAttribute("MessageTextKey", "");

            // A null or empty attribute value both mean no key is configured, so the default
            // message key is used.
            if (null == textKeyName || 0 >= textKeyName.Length)
            {
                textKeyName = "FormMakeArchiveDVDType.Message";
            }
            this.messageLabel.DatabaseKey = textKeyName;


            // The surcharge text is assigned only when index prints are shown and carry an extra
            // charge; otherwise the label keeps its existing text key.
            if (MyController.ShowIndexPrints() && MyController.ShowIndexPrintsAdditionalCharge)
            {
                this.indexLabel.TextDatabaseKey = "FormAddCDtoOrder.IndexPrintsAddlCharge";
            }

            this.indexLabel.Visible = MyController.ShowIndexPrints();
            this.indexButton.Visible = MyController.ShowIndexPrints();

            // The index option starts checked whenever it is visible.
            this.indexButton.Checked = MyController.ShowIndexPrints();

            this.StartAutoDismissTimer();
        }

    }
}
