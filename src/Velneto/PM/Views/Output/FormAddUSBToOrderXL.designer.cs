using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.Output.CD;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// The form contains buttons that allow user to select whether to add another task to the basket or check out
	/// </summary>
	public class FormAddUSBToOrderXL : FormAddCDtoOrderXL
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger=null;
		private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings;
		
		public FormAddUSBToOrderXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings): base(viewSettings)
		{

			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormAddUSBToOrderXL");
			_viewSettings=viewSettings;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region IKioskViewTransition Members
	    public override void KioskViewActivated()
	    {
			// Grab the message specified in the menu manager
			string specifiedMessage = _viewSettings.Navigator.GetAttribute("MessageTextKey","");
			if(specifiedMessage!=null && specifiedMessage.Length > 0)
				// which displays the "Select USB Type Use" message
				messageLabel.DatabaseKey = specifiedMessage;
			else
				// displays the "Processing input" message
				messageLabel.DatabaseKey = "FormMakeArchiveUSBType.Message";
			
			//disable the index 
			indexButton.TextDatabaseKey = null;
			indexButton.Visible = false;
			indexButton.Checked = false;
			
			if (MyController.IsBluetoothOrWifiInput)
			{
			    allButton.TextDatabaseKey = "FormAddCDtoOrder.AllFilesCopied";
			}
			
	        StartAutoDismissTimer();
		}
		#endregion
    }
}
