using System.Windows;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Shows a please wait dialog while the receipt is printing.
	/// </summary>
	public class FormPrintReceiptXL : Velneto.PM.GUIComponents.KioskFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskInitializeView
	{
        // Instance of please wait dialog
        private PM.CommonForms.PleaseWaitDialogXL _dlg;
        // Keep track of adding event handlers
        private bool eventHandlersAdded = false; 
		private FormPrintReceipt.IController MyController
		{
			get
			{
				return base.Controller as FormPrintReceipt.IController;
			}
		}

		public FormPrintReceiptXL( Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings ) :
            base(viewSettings)
		{
		}

    /// <summary>
    /// Virtual method we need to override to set the initial state of the ViewController.
    /// </summary>
        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            // Connect event receivers
            MyController.BeginPrinting +=new FormPrintReceipt.DatalessEventHandler(MyController_BeginPrinting);
            MyController.EndPrinting +=new FormPrintReceipt.DatalessEventHandler(MyController_EndPrinting);
            MyController.Navigating +=new FormPrintReceipt.DatalessEventHandler(MyController_Navigating);
            eventHandlersAdded = true;

            // Start printing
            MyController.ThinkAndNavigate();
            return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Modified;
        }

        private void MyController_BeginPrinting()
        {
            if (_dlg == null)
            {
                // Execute this function on proper thread of execution
                if (InvokeRequired)
                {
                    Invoke(new FormPrintReceipt.DatalessEventHandler(MyController_BeginPrinting));
                    return;
                }

                _dlg = new PM.CommonForms.PleaseWaitDialogXL();
                _dlg.SetLabelText("Receipt.PleaseWait");
                _dlg.Owner = System.Windows.Forms.Form.ActiveForm;
                _dlg.Visible = true;
                _dlg.BringToFront();
                _dlg.Update();
            }
        }


        private void MyController_EndPrinting()
        {
            if (_dlg != null)
            {
                // Execute this function on proper thread of execution
                if (InvokeRequired)
                {
                    Invoke(new FormPrintReceipt.DatalessEventHandler(MyController_EndPrinting));
                    return;
                }

                _dlg.Visible = false;
                _dlg.Dispose();
                _dlg = null;
            }
        }


        private void MyController_Navigating()
        {
            // Done with event handlers
            MyController.BeginPrinting -=new FormPrintReceipt.DatalessEventHandler(MyController_BeginPrinting);
            MyController.EndPrinting -=new FormPrintReceipt.DatalessEventHandler(MyController_EndPrinting);
            MyController.Navigating -=new FormPrintReceipt.DatalessEventHandler(MyController_Navigating);
            eventHandlersAdded = false;
        }
	}
} // end namespace
