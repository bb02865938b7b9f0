/*
 * Shows a please-wait dialog while the controller prints a receipt. InitializeKioskFormView
 * subscribes to the controller's BeginPrinting, EndPrinting and Navigating events, calls
 * ThinkAndNavigate and returns ViewChange.Skip. The print handlers move themselves onto the UI
 * thread with Invoke and create or dispose the one dialog held in _dlg, while Navigating
 * unsubscribes all three handlers.
 */
using System.Windows.Forms;
using Velneto.PM.CommonForms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// This is a view class to print a receipt using a plain old print receipt block.
	/// </summary>
	public class FormPrintReceipt : KioskFormBase, IKioskInitializeView
	{
		public FormPrintReceipt(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) 
			: base (viewSettings)
		{
		}

		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
		{
			// Handlers are attached before ThinkAndNavigate so that events raised during that call
			// already reach this form.
			MyController.BeginPrinting += new DatalessEventHandler(MyController_BeginPrinting);
			MyController.EndPrinting += new DatalessEventHandler(MyController_EndPrinting);
			MyController.Navigating += new DatalessEventHandler(MyController_Navigating);
			eventHandlersAdded = true;
			MyController.ThinkAndNavigate();
			return ViewChange.Skip;
		}

		private PleaseWaitDialog _dlg = null;
		private bool eventHandlersAdded;
		private void MyController_BeginPrinting()
		{
			// A BeginPrinting raised while a dialog is already showing does nothing, so only one
			// dialog exists at a time.
			if (_dlg == null)
			{
				if (InvokeRequired)
				{
					// Calls from a worker thread re-run this handler on the UI thread and then
					// return, because the dialog must be created there.
					Invoke(new DatalessEventHandler(MyController_BeginPrinting));
					return;
				}
				_dlg = new PleaseWaitDialog();
				_dlg.SetLabelText("Receipt.PleaseWait");
				// Owning the dialog by the currently active form keeps it above that form.
				_dlg.Owner = Form.ActiveForm;
				_dlg.Visible = true;
				_dlg.BringToFront();
				_dlg.Update();
			}
		}

		private void MyController_EndPrinting()
		{
			// EndPrinting without a prior BeginPrinting finds _dlg null and does nothing.
			if (_dlg != null)
			{
				if (InvokeRequired)
				{
					Invoke(new DatalessEventHandler(MyController_EndPrinting));
					return;
				}
				_dlg.Visible = false;
				_dlg.Dispose();
				_dlg = null;
			}
		}

		private void MyController_Navigating()
		{
			// Removing with a fresh delegate works because delegates compare equal by target and
			// method.
			MyController.BeginPrinting -= new DatalessEventHandler(MyController_BeginPrinting);
			MyController.EndPrinting -= new DatalessEventHandler(MyController_EndPrinting);
			MyController.Navigating -= new DatalessEventHandler(MyController_Navigating);
			eventHandlersAdded = false;
		}

		public delegate void DatalessEventHandler();
		public interface IController
		{
			void ThinkAndNavigate();
			event DatalessEventHandler BeginPrinting;
			event DatalessEventHandler EndPrinting;
			event DatalessEventHandler Navigating;
		}
	}
}
