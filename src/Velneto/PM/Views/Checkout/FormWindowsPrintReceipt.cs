/*
 * Checkout kiosk view that, when initialized, subscribes to its controller's printing and
 * navigation events and then hands control to the controller. It holds no state of its own and
 * reaches the controller through the base class's Controller. Handlers are attached before
 * ThinkAndNavigate runs, so events raised during that call reach this form.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for FormWindowsPrintReceipt.
	/// </summary>
	public class FormWindowsPrintReceipt : KioskFormBase, IKioskInitializeView
	{
		public FormWindowsPrintReceipt(ViewSettings viewSettings) : base(viewSettings)
		{

		}
		// People calling the base class will attach themselves to these.
		public delegate void DatalessEventHandler();

		public interface IController
		{
			void ThinkAndNavigate();

			// Callers can subscribe to these events.
			event DatalessEventHandler BeginPrinting;
			event DatalessEventHandler EndPrinting;
			event DatalessEventHandler Navigating;
		}

		public override ViewChange InitializeKioskFormView()
		{
			try
			{
				// Removing first keeps repeated initialization to one subscription per event,
				// since removing an unattached handler does nothing; any exception here is
				// swallowed.
				MyController.BeginPrinting -= new DatalessEventHandler(MyController_BeginPrinting);
				MyController.EndPrinting -= new DatalessEventHandler(MyController_EndPrinting);
				MyController.Navigating -= new DatalessEventHandler(MyController_Navigating);
			}
			catch
			{
			}

			MyController.BeginPrinting += new DatalessEventHandler(MyController_BeginPrinting);
			MyController.EndPrinting += new DatalessEventHandler(MyController_EndPrinting);
			MyController.Navigating += new DatalessEventHandler(MyController_Navigating);
			MyController.ThinkAndNavigate();
			return ViewChange.Changed;
		}

		private IController MyController	
		{
			// The as cast yields null when the controller doesn't implement IController.
			get {return base.Controller as IController; }	
		}

		private void MyController_BeginPrinting()	
		{
		}
		private void MyController_EndPrinting()		
		{
		}
		private void MyController_Navigating()		
		{
		}


	}
}
