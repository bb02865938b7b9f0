/*
 * Builds the arguments for a receipt-printer error message, and passes button presses on to a
 * shared dialog controller. The message template comes from media text, and the printer status
 * comes from the shared State.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.PM.Views.Checkout;
using Velneto.PM.EnablerManagement;
 
namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for InvoiceErrorController.
	/// </summary>
	public class InvoiceErrorController : KioskFormController, FormDialog.IController	
	{
		/// <summary>
		/// Handles navigation after a button press.
		/// </summary>
		protected FormDialogController _helper;
		
		public InvoiceErrorController(Navigator navigator)
			: base(navigator)
		{
			_helper = new FormDialogController( navigator);
		}

		/// <summary>
		/// Returns None, so opening the dialog causes no view change.
		/// </summary>
		public ViewChange InitializeKioskFormView()  
		{ 
			return ViewChange.None;
		}     
		
		public string[] GetMessageArgs()  
		{ 
			string strMessage = MediaSupport.Instance.GetTextString("InvoiceErrorDialog.MessageTextKey");
			// State must already hold the printer status under "ReceiptError" before the message
			// is built.
			ReceiptPrinterDeviceStatus status = (ReceiptPrinterDeviceStatus)State["ReceiptError"];
			return ReceiptErrorMessageMapper.GetMessageArgs(strMessage, status);
		} 

		public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)	
		{
			_helper.ThinkAndNavigate( settings, buttonpressed);
		}
	}
}
