/*
 * A WinForms kiosk screen that hosts a WPF document review container inside an ElementHost and is
 * driven by a controller reached through the nested IController interface. When the view is
 * activated, it attaches to the controller's wait, close-wait and scan-dialog events, calls
 * EnteringForm and binds the container to the controller. When the view is removed, it detaches
 * those events and deletes the controller's PDF file if that file is flagged. Closing the wait
 * dialog moves onto the UI thread and then queues SetupPDFViewer, which closes any scan prompt and
 * asks the container to display the PDF. The open dialogs are kept in fields so that start over,
 * timeout and disposal can close them.
 */
namespace Velneto.PM.Views.Preview
{
    using Velneto.MITETEC.Helpers;
    using Velneto.PM.Common;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Controls;
    using System.Windows.Forms;

    public class FormDocumentReviewXL : WpfKpkFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskNavigationPanelSettings
    {
        /// <summary>
        /// Created in the constructor with this class's name and used only to record failures
        /// during PDF deletion and ElementHost disposal.
        /// </summary>
        protected LoggingHelper _logger;
        /// <summary>
        /// Set true on activation and false on removal; HandleStartOver and HandleTimeout do
        /// nothing unless it is true.
        /// </summary>
        private bool _viewActive;
        /// <summary>
        /// Becomes true once the user answers the scan prompt with anything but Yes, and nothing in
        /// this class resets it, so the prompt is posted at most once after a No.
        /// </summary>
        private bool _scanDialogShown;
        // NOTE: pattern of initializing existing kiosk xl Form code
        private KioskMessageBoxXL _pleaseWaitDlg;
        /// <summary>
        /// Non-null only while the modal scan prompt is open; CloseScanDialog closes it and clears
        /// it, and the prompt handler checks for that after ShowDialog returns.
        /// </summary>
        private KioskMessageWindowXL _kioskMessageWindowXL;

        public FormDocumentReviewXL(ViewSettings viewSettings) : base(viewSettings) 
        {
            InitializeComponent();
            this._logger = new LoggingHelper("FormDocumentReviewXL");
        }

        /// <summary>
        /// Uses an "as" cast, so the result is null when the base controller does not implement
        /// IController; only Dispose checks for that.
        /// </summary>
        private IController MyController
        {
            get
            {
                return base.Controller as IController;
            }
        }

        // For a Kiosk View (Form) that actually handles a Start Over (double-click on the Logo)
        // we have to close all the dialogs or they won't go away
        public override bool HandleStartOver()
        {
            // Returns false while inactive, so the start over is reported as not handled here;
            // when active, it closes the scan prompt before the base handling.
            if (this._viewActive)
            {
                this.CloseScanDialog();
                return base.HandleStartOver();
            }
            return false;
        }

        public override void HandleTimeout()
        {
            // Same gating as start over: an inactive view ignores the timeout, and an active one
            // closes the scan prompt first.
            if (this._viewActive)
            {
                this.CloseScanDialog();
                base.HandleTimeout();
            }
        }

        #region IKioskActionSettings Members

        public string ActionGraphicKey
        {
            get { return "ActionButton.Background"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Next"; }
        }

        /// <summary>
        /// The action button is hidden, so its graphic and text keys are returned but not shown.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        #endregion

        #region IKioskNavigationPanelSettings Members
        /// <summary>
        /// The previous button is hidden, which is why its text and button keys can be null.
        /// </summary>
        public override Boolean PreviousVisible
        {
            get { return false; }
        }

        public override string PreviousTextKey
        {
            get { return null; }
        }

        public override string PreviousBtnKey
        {
            get { return null; }
        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // hook up events
            this._viewActive = true;
            // Each activation adds these three handlers; KioskViewRemoved removes the same ones,
            // so activation and removal must stay paired or handlers would pile up.
            this.MyController.ShowWaitDialog += new ShowWaitDialogHandler(MyController_ShowWaitDialog);
            this.MyController.CloseWaitDialog += new CloseWaitDialogHandler(MyController_CloseWaitDialog);
            this.MyController.ShowScanDialog += new ShowScanDialogHandler(MyController_ShowScanDialog);
            // Called after the handlers are attached, so any of the three events raised from
            // within it is already handled.
            this.MyController.EnteringForm();

            // Binds the WPF container to the controller's concrete type; the DataContext becomes
            // null if the controller is of another type.
            _documentReviewContainer.DataContext = this.Controller as FormDocumentReviewXLController;

            // the generated view is displayed with the wrong title, fix it
            this.ScreenTitleTextKey = "FormDocumentReviewXL.ScreenTitle";
        }

        public void KioskViewReActivated()
        {
        }

        public void KioskViewSuspended()
        {
        }

        public void KioskViewRemoved()
        {
            // Cleared first, so a start over or timeout arriving during cleanup is ignored.
            this._viewActive = false;
            _documentReviewContainer.KioskViewRemoved();

            // check if we have a pdf to delete
            if (this.MyController.NeedToDeletePDFFile)
            {
                try
                {
                    // A failed delete is only logged; the flag is cleared below either way, so
                    // deletion is not retried.
                    FileInfo fileToDelete = new FileInfo(this.MyController.PDFFile);
                    fileToDelete.Delete();
                }
                catch (Exception deleteException)
                {
                    _logger.LogErr("KioskViewRemoved: exception during cleanup of PDF file with name {0}, exception = {1}", this.MyController.PDFFile, deleteException);
                }
                this.MyController.NeedToDeletePDFFile = false;
            }
            // Removing with a new delegate works because delegates to the same target and method
            // compare equal.
            this.MyController.ShowWaitDialog -= new ShowWaitDialogHandler(MyController_ShowWaitDialog);
            this.MyController.CloseWaitDialog -= new CloseWaitDialogHandler(MyController_CloseWaitDialog);
            this.MyController.ShowScanDialog -= new ShowScanDialogHandler(MyController_ShowScanDialog);
        }

        public override void CartButtonClicked()
        {
            base.CartButtonClicked();
        }

        #endregion

        // We need finish PDF displaying in the partent (WPF) container from the 
        // main Windows Form's thread.
        private void SetupPDFViewer()
        {
            CloseScanDialog();
            // DisplayPDF reports success as a bool; on false, the user gets a one-button modal
            // error instead.
            Boolean pdfDisplayed = _documentReviewContainer.DisplayPDF(this.MyController.PDFFile, this.MyController.NumberOfPages);

            if (!pdfDisplayed)
            {
                KioskMessageWindowXL dlg = new KioskMessageWindowXL();
                dlg.TextColor = Color.White;
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.MessageDatabaseKey = "FormDocumentReviewXL.PreviewError";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.ShowDialog();
            }
        }

        #region IController Members

        private void MyController_ShowScanDialog()
        {
            // Once the user has declined, later ShowScanDialog events are ignored for the life of
            // this form.
            if (!this._scanDialogShown)
            {
                // NOTE: Since no clean externally callable method (like the ShowDialog on an XML
                //       KioskMessageBox the way I need it here, but modal creating
                // the window object and calling ShowDialog to display it modally
                this._kioskMessageWindowXL = new KioskMessageWindowXL();
                // Labels and buttons are matched by position, so index 0 is No and index 1 is Yes,
                // which is why ButtonPressed == 1 is tested below.
                this._kioskMessageWindowXL.LabelDatabaseKeys = "Common.No,Common.Yes";
                this._kioskMessageWindowXL.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.OK";
                this._kioskMessageWindowXL.MessageDatabaseKey = "FormDocumentReviewXL.ScanAnotherDoc";
                this._kioskMessageWindowXL.BackgroundDatabaseKey = "Dialog.Background.Question";
                this._kioskMessageWindowXL.Topmost = true;
                // Blocks until the prompt is answered or closed; while it is open, CloseScanDialog
                // can close it and null the field, so the check below then skips the answer.
                this._kioskMessageWindowXL.ShowDialog();
                if (this._kioskMessageWindowXL == null)
                    return;
                if (this._kioskMessageWindowXL.ButtonPressed == 1) // Yes
                {
                    // A Yes starts another scan and leaves the flag false, so the prompt may be
                    // posted again after that scan.
                    this.MyController.ScanNewDocument();
                }
                else
                {
                    // only want to post the scan dialog once
                    this._scanDialogShown = true;
                }
                this._kioskMessageWindowXL = null;
            }
        }

        // We want the first Scan information dialog to hide when the Please wait...  dialog shows. 
        private void CloseScanDialog()
        {
            // Safe to call when no prompt is open; it is used by start over, timeout and
            // SetupPDFViewer.
            if (this._kioskMessageWindowXL != null)
            {
                this._kioskMessageWindowXL.Close();
                this._kioskMessageWindowXL = null;
            }
        }

        void MyController_ShowWaitDialog()
        {
            // The wait dialog is built once and reused until CloseWaitDialog disposes it and
            // clears the field.
            if (this._pleaseWaitDlg == null)
            {
                this._pleaseWaitDlg = new KioskMessageBoxXL();
                this._pleaseWaitDlg.TextColor = Color.White;
                this._pleaseWaitDlg.MessageDatabaseKey = "Dialog.PleaseWait";
                this._pleaseWaitDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                this._pleaseWaitDlg.MessageFontCategory = TextCategory.VeryLarge;
                this._pleaseWaitDlg.SendToBack();
                this._pleaseWaitDlg.Visible = false;  //must set this to false before setting TopMost = true, else will generate ERROR
                this._pleaseWaitDlg.TopMost = true;
                this._pleaseWaitDlg.StartPosition = FormStartPosition.Manual;
                // Centers the dialog over the form, for example a form at X 0 that is 1920 wide
                // and a dialog 800 wide gives X = (1920 - 800) / 2 = 560.
                this._pleaseWaitDlg.Location = new Point(this.Location.X + (this.Width - this._pleaseWaitDlg.Width) / 2, this.Location.Y + (this.Height - this._pleaseWaitDlg.Height) / 2);

            }
            this.Cursor = Cursors.Default;  // reset kiosk cursor in case of non-kiosk webcam classic applet popup window
            // Shown modeless with this form as owner; Update paints it at once rather than waiting
            // for the message loop.
            this._pleaseWaitDlg.Show(this);
            this._pleaseWaitDlg.Update();
        }

        void MyController_CloseWaitDialog()
        {
            // The event may arrive off the UI thread; Invoke runs this same method synchronously
            // on the UI thread and the current call then returns.
            if (this.InvokeRequired == true)
            {
                this.Invoke(new CloseWaitDialogHandler(MyController_CloseWaitDialog));
                return;
            }
            if (this._pleaseWaitDlg != null)
            {
                this._pleaseWaitDlg.Close();
                this._pleaseWaitDlg.Dispose();
                this._pleaseWaitDlg = null;
            }

            // Setting up PDF viewer can only happen on the Form's UI thread.
            this.BeginInvoke(new MethodInvoker(this.SetupPDFViewer));
            // Set right after queuing SetupPDFViewer, so navigation becomes available before the
            // PDF viewer has actually been set up.
            this.MyController.NavAvailable = true;
        }

        /// <summary>
        /// The contract this form needs from its controller: paging, cost and quantity data for the
        /// bound container, the PDF path and its delete flag, and the three dialog events.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            DocumentPrintMode PrintMode { get; set; }
            int Quantity { get; set; }
            int MaximumQuantity { get; }
            int MinimumQuantity { get; }
            string PageRange { get; set; }
            string Cost { get; }
            bool IsCostVisible { get;  }
            string PDFFile { get; }
            int NumberOfPages { get; set; }
            bool NeedToDeletePDFFile { get; set; }
            bool NavAvailable { get; set; }

            event ShowWaitDialogHandler ShowWaitDialog;
            event CloseWaitDialogHandler CloseWaitDialog;
            event ShowScanDialogHandler ShowScanDialog;
            void ScanNewDocument();
            void ClearOutEverything();
        }
        #endregion
  

        #region ElementHost Clean up members
        /// <summary>
        /// Unhooks and disposes the WPF host; any exception is logged and swallowed so that Dispose
        /// still reaches base.Dispose.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (null != this.elementHost)
                {
                    // The Element host will still intercept and try to repaint, let's unhook the size changed event handler as well.
                    System.Windows.FrameworkElement ourFrameworkElement = this.elementHost.Child as System.Windows.FrameworkElement;
                    if (null != ourFrameworkElement)
                    {
                        // remove the event handler hooked in the .xaml.
                        System.Windows.SizeChangedEventHandler ourSizeChangedHandler = (System.Windows.SizeChangedEventHandler)System.Windows.SizeChangedEventHandler.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                        // The delegate is built by name on the host for its own size handler; if
                        // that method cannot be bound, the exception falls to the catch below.
                        ourFrameworkElement.SizeChanged -= ourSizeChangedHandler;
                    }

                    // This should make sure it will not try to re-draw or size itself before disposal causing other exceptions.
                    this.elementHost.Child = null;

                    // After disposal, the host is detached from its parent and the field is
                    // cleared, so a second call skips this block.
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }
                // Cleared even when there is no host; Dispose calls Cleanup on the container
                // before this runs.
                this._documentReviewContainer = null;

            }
            catch (Exception e)        // catch any exception from properly disposing the WPF content.
            {
                // Only the exception message is logged, not the stack trace.
                this._logger.LogErr("Error disposing ElementHost and associated controls: " + e.Message);
            }
        }
        #endregion


        #region Windows generated code

        /// <summary>
        /// Designer container, disposed first in Dispose when present.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts the WPF container below the top area of the screen; cleared by
        /// DisposeElementHostControls.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;
        /// <summary>
        /// The WPF review control that receives the controller as DataContext and displays the PDF.
        /// </summary>
        private DocumentReviewContainer _documentReviewContainer;
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Order: designer components, then container cleanup, then controller cleanup, then
            // host teardown, then the base form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (this._documentReviewContainer != null)
                {
                    this._documentReviewContainer.Cleanup();
                }
                if (this.MyController != null)
                {
                    this.MyController.ClearOutEverything();
                }

                DisposeElementHostControls();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocumentReviewXL));
            //
            // elementHost
            //
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._documentReviewContainer = new DocumentReviewContainer();

            this.SuspendLayout();
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 8;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = this._documentReviewContainer;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            base.ButtonPlatformVisible = false;    // no button platform
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);            
            this.Name = "FormDocumentReviewXL";
            this.Text = "FormDocumentReviewXL";
            this.Controls.SetChildIndex(this.elementHost, 0);

            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
