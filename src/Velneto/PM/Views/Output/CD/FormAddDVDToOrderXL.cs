/*
 * Sets up the DVD form of the add-to-order screen each time it is shown, reusing the CD screen it
 * inherits from. On activation it chooses the message text key, sets the index-prints button from
 * the controller, relabels the all-files button for Bluetooth or WiFi input, and finally starts
 * the auto-dismiss timer.
 */
using System;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Output.CD;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Output.CD
{
	public class FormAddDVDToOrderXL : FormAddCDtoOrderXL
	{
		#region member variables/properties
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger = null;
        private ViewSettings _viewSettings = null;
		#endregion

		public FormAddDVDToOrderXL(ViewSettings viewSettings)
			: base( viewSettings)
		{
			_logger = new LoggingHelper("FormAddDVDToOrderXL");
            _viewSettings = viewSettings;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region IKioskViewTransition Members
		public override void KioskViewActivated()
		{
            // A null or empty "MessageTextKey" navigator attribute falls back to the archive DVD
            // message key, so the label never gets an empty key.
            string strMessageTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            if (strMessageTextKey == null || strMessageTextKey.Length == 0)
            {
                strMessageTextKey = "FormMakeArchiveDVDType.Message";
            }

            this.messageLabel.DatabaseKey =
                strMessageTextKey;

            // #36722 Images - Order Images - Index Prints, >>
            if (MyController.ShowIndexPrints() && MyController.ShowIndexPrintsAdditionalCharge)
            {
                this.indexButton.TextDatabaseKey = "FormAddCDtoOrder.IndexPrintsAddlCharge";
            }
            // Visible and Checked both follow ShowIndexPrints, so whenever index prints are
            // offered they start out selected.
            indexButton.Visible = MyController.ShowIndexPrints();
            indexButton.Checked = MyController.ShowIndexPrints();
            // #36722 Images - Order Images - Index Prints, <<

            if (MyController.IsBluetoothOrWifiInput)
            {
                allButton.TextDatabaseKey = "FormAddCDtoOrder.AllFilesCopied";
            }

            // The timer starts only after every label and button has been set for this activation.
            StartAutoDismissTimer();
		}
		#endregion

	}
}
