/*
 * Declares the checkout thank-you view and the contract its controller must meet. That contract
 * covers entering and leaving calls, HookedUp and Unhook for attaching to a form, reminder,
 * progress and completion texts, an audio playlist, and print-progress events. MyController is
 * null when the controller doesn't implement IController.
 */
using System.Windows.Forms;


using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Device;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;




namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for FormThanks.
	/// </summary>
	public class FormThanks : KioskFormBase
	{
		public FormThanks() : base()
		{
		}


		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		public delegate void DatalessEventHandler();
		public delegate void NavDelegate();
		public delegate void OrderCompleteEventHandler(int status);
		public delegate void UpdateNumberEventHandler(int num);

		public interface IController
		{
			void EnteringForm();
			void LeavingForm();

			bool HookedUp(Form form);
			void Unhook();

			string GetInputReminderText();
			string GetOutputReminderText();

			string GetProgressText(); 

			string GetLabThankYouText();
			string GetCompletionText();

			string[] GetAudioPlaylist();

			event DatalessEventHandler OrderStartingToPrint;

			event OrderCompleteEventHandler OrderComplete;

			/// <summary>
			/// Requested and completed print counts arrive as separate events, each carrying one
			/// number.
			/// </summary>
			event UpdateNumberEventHandler PrintsRequestedChanged;
			event UpdateNumberEventHandler PrintsCompletedChanged;

			bool ContainsThermalProducts();

			bool ClaimTicketPrinted { get; }
		}
	}
}
