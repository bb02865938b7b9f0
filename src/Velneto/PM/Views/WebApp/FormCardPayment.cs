/*
 * Runs a card payment when the kiosk view activates. It subscribes to the controller's
 * CardPaymentData event, starts the payment and shows a modal wait dialog. The handler then runs
 * on the UI thread, unsubscribes, removes the wait dialog, shows a success or failure message and
 * asks the controller to navigate on. MyPleaseWaitDialog is non-null only while a wait dialog
 * exists.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.WebApp
{
	public partial class FormCardPayment : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		public FormCardPayment(ViewSettings settings) : base(settings)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Null when the base Controller does not implement ICardPaymentController, so every member
		/// call below would then throw NullReferenceException.
		/// </summary>
		private ICardPaymentController MyController
		{
			get { return Controller as ICardPaymentController; }
		}

		private void DoCardPayment()
		{
			// Subscribing before BeginCardPayment means a reply raised at once is still caught.
			MyController.CardPaymentData += MyController_CardPaymentData;
			MyController.BeginCardPayment();
			ShowPleaseWait();
		}

		private void MyController_CardPaymentData(object sender, CardPaymentEventArgs e)
		{
			// The event may be raised on a worker thread; BeginInvoke reposts the call to the UI
			// thread and this call returns.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<CardPaymentEventArgs>(MyController_CardPaymentData), sender, e);
				return;
			}

			// Unsubscribing first keeps a later activation, which subscribes again, from running
			// this handler twice.
			MyController.CardPaymentData -= MyController_CardPaymentData;
			RemovePleaseWait();
			// Zero status is the success path; both outcomes end in NavigateWithPaymentCompleted
			// once the message is dismissed.
			if (e.Response.ExceptionStatus == 0)
			{
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.MessageDatabaseKey = "WebApp.Payment.FollowTerminalInstructions";
				messageBox.ShowDialog(this);
				MyController.NavigateWithPaymentCompleted();
			}
			else
			{
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue";
				messageBox.LabelDatabaseKeys = "Common.Done";
				messageBox.MessageDatabaseKey = "WebApp.Payment.ErrorFailed";
				messageBox.ShowDialog(this);
				MyController.NavigateWithPaymentCompleted();
			}
		}

		private void MyController_CardPaymentCompleted(object sender, CardPaymentEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<CardPaymentEventArgs>(MyController_CardPaymentCompleted), sender, e);
				return;
			}

			MyController.CardPaymentData -= MyController_CardPaymentData;
			RemovePleaseWait();
			if (e.Response.ExceptionStatus != 0)
			{
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue";
				messageBox.LabelDatabaseKeys = "Common.Done";
				messageBox.MessageDatabaseKey = "WebApp.Payment.ErrorFailed";
				messageBox.ShowDialog(this);
			}
			MyController.NavigateWithPaymentCompleted();
		}

		protected Form MyPleaseWaitDialog { get; set; }

		protected virtual void CreatePleaseWaitDialog(string labelText)
		{
			PleaseWaitDialog pleaseWaitDialog = new PleaseWaitDialog();
			MyPleaseWaitDialog = pleaseWaitDialog;
			pleaseWaitDialog.SetLabelText(labelText);
		}

		protected virtual void ShowPleaseWait()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(ShowPleaseWait));
				return;
			}
			// A non-null dialog means one is already up, so a second is not created.
			if (MyPleaseWaitDialog != null)
				return;

			CreatePleaseWaitDialog("Dialog.PleaseWait");
			// ShowDialog blocks but keeps pumping messages, which lets the posted payment handler
			// run and call RemovePleaseWait.
			MyPleaseWaitDialog.ShowDialog(this);
		}

		protected virtual void RemovePleaseWait()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(RemovePleaseWait));
				return;
			}
			if (MyPleaseWaitDialog == null)
				return;

			MyPleaseWaitDialog.Hide();
			MyPleaseWaitDialog.Dispose();
			// Clearing the field lets a later ShowPleaseWait create a fresh dialog.
			MyPleaseWaitDialog = null;
		}

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			MyController.ViewActivated();
			// Posted rather than called so that activation returns before the blocking wait dialog
			// opens.
			BeginInvoke(new MethodInvoker(DoCardPayment));
		}

		#endregion
	}
}
