/*
 * Shows a kiosk screen that previews the controller's PDF in a WPF container hosted by a WinForms
 * ElementHost. On activation the view subscribes to three controller events and then calls
 * EnteringForm. The controller shows and closes a please-wait box around its work, and closing
 * that box queues the PDF display and turns navigation on. The controller may also ask whether to
 * scan another document; start-over and timeout close that question while the view is active.
 * Removal unsubscribes, may delete the PDF file and stops media checking; disposal clears the
 * controller and tears down the hosted controls.
 */
using Velneto.MITETEC.Helpers;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Control=System.Windows.Forms.Control;
using Window=System.Windows.Window;
using Point=System.Drawing.Point;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// The action button, Previous button and navigation settings are fixed values; only the cart
    /// button defers to the base form.
    /// </summary>
    public class FormDocumentReview2XL : Velneto.PM.GUIComponents.WpfKpkFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskNavigationPanelSettings
    {
        protected LoggingHelper _logger; 

        #region Member Variables
        /// <summary>
        /// Set true in KioskViewActivated and false in KioskViewRemoved, so HandleStartOver and
        /// HandleTimeout do nothing while the view is not shown.
        /// </summary>
        private bool _viewActive;
        /// <summary>
        /// Set once the user answers anything but Yes to the scan question; no code in this class
        /// sets it back to false, so the question is not asked again on this instance.
        /// </summary>
        private bool _scanDialogShown;
        /// <summary>
        /// Created on the first wait request and reused on later ones; it is disposed and nulled
        /// when the controller closes it.
        /// </summary>
        private KioskMessageBoxXL _pleaseWaitDlg;
        /// <summary>
        /// Non-null only while the scan question is open, so CloseScanDialog can close it from
        /// start-over, timeout or SetupPDFViewer.
        /// </summary>
        private KioskMessageWindowXL _kioskMessageWindowXL;
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ElementHost elementHost;
        private DocumentReview2Container _documentReviewContainer;
        #endregion

        public interface IController
        {
            void EnteringForm();

            DocumentPrintMode PrintMode { get; set; }
            int Quantity { get; set; }
            int MaximumQuantity { get; }
            int MinimumQuantity { get; }
            string PageRange { get; set; }
            string Cost { get; }
            bool IsCostVisible { get; }
            string PDFFile { get; }
            string PdfPassword { get; }
            int NumberOfPages { get; set; }

            bool NeedToDeletePDFFile { get; set; }

            bool NavAvailable { get; set; }

            event ShowWaitDialogHandler ShowWaitDialog;

            event CloseWaitDialogHandler CloseWaitDialog;

            event ShowScanDialogHandler ShowScanDialog;

            void ScanNewDocument();
            void ClearOutEverything();
        }

        /// <summary>
        /// The 'as' cast yields null when the controller does not implement IController; only
        /// Dispose checks for that.
        /// </summary>
        private FormDocumentReview2XL.IController MyController
        {
            get { return Controller as FormDocumentReview2XL.IController; }
        }

        public FormDocumentReview2XL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormDocumentReview2XL"); 
        }



        /// <summary>
        /// Any open scan question is closed before the base start-over runs; an inactive view
        /// returns false without calling the base.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_viewActive)
            {
                CloseScanDialog();
                return base.HandleStartOver();
            }

            return false;
        }

        public override void HandleTimeout()
        {
            if (_viewActive)
            {
                CloseScanDialog();
                base.HandleTimeout();
            }
        }
        #region IKioskActionSettings

        public string ActionGraphicKey
        {
            get { return "ActionButton.Background"; }
        }
        public string ActionTextKey
        {
            get { return "Common.Next"; }
        }
        public bool ActionVisible
        {
            get { return false; }
        }
        #endregion

        #region WpfKpkFormBaseXL Overrides
        public override bool PreviousVisible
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
            _viewActive = true;
            this.StartCheckingForMediaGone();
            // Handlers must be attached before EnteringForm so that wait and scan events raised
            // during it are handled.
            MyController.ShowWaitDialog += new ShowWaitDialogHandler(MyController_ShowWaitDialog);
            MyController.CloseWaitDialog += new CloseWaitDialogHandler(MyController_CloseWaitDialog);
            MyController.ShowScanDialog += new ShowScanDialogHandler(MyController_ShowScanDialog);
            MyController.EnteringForm();
            // The cast is to the concrete controller type, so another IController implementation
            // would leave the bindings with a null DataContext.
            _documentReviewContainer.DataContext = Controller as FormDocumentReview2XLController;
            ScreenTitleTextKey = "FormDocumentReviewXL.ScreenTitle";
        }

        public void KioskViewReActivated()
        { }

        public void KioskViewSuspended()
        { }
        public void KioskViewRemoved()
        {
            _viewActive = false;
            _documentReviewContainer.KioskViewRemoved();
            // A failed delete is only logged, and the flag is cleared either way, so a later
            // removal does not try again.
            if (MyController.NeedToDeletePDFFile)
            {
                try
                {
                    var pdfFileInfo = new FileInfo(MyController.PDFFile);
                    pdfFileInfo.Delete();
                }
                catch (Exception e)
                {
                    _logger.LogErr("KioskViewRemoved: exception during cleanup of PDF file with name {0}, exception = {1}", MyController.PDFFile, e);
                }
                MyController.NeedToDeletePDFFile = false;
            }
            // New delegates for the same instance methods compare equal to the ones added on
            // activation, so these removals undo those subscriptions.
            MyController.ShowWaitDialog -= new ShowWaitDialogHandler(MyController_ShowWaitDialog);
            MyController.CloseWaitDialog -= new CloseWaitDialogHandler(MyController_CloseWaitDialog);
            MyController.ShowScanDialog -= new ShowScanDialogHandler(MyController_ShowScanDialog);
            this.StopCheckingForMediaGone();
        }
        #endregion



        #region Action methods
        public override void CartButtonClicked()
        {
            base.CartButtonClicked();
        }
        #endregion



        #region Private Methods

        private void SetupPDFViewer()
        {
            CloseScanDialog();
            ShowPleaseWaitDialog();
            // DisplayPDF runs on the UI thread, so the wait box is shown around it and closed
            // before any error dialog appears.
            var showPDFPreview = _documentReviewContainer.DisplayPDF(MyController.PDFFile, MyController.PdfPassword,
                                                                     MyController.NumberOfPages);
            ClosePleaseWaitDialog();
            if (!showPDFPreview)
            {

                var errorWindow = new KioskMessageWindowXL();
                errorWindow.TextColor = Color.White;
                errorWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
                errorWindow.LabelDatabaseKeys = "Common.OK";
                errorWindow.MessageDatabaseKey = "FormDocumentReviewXL.PreviewError";
                errorWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
                // Modal; returns when the user presses OK, and the view stays on the same screen.
                errorWindow.ShowDialog();
            }
        }

        private void MyController_ShowScanDialog()
        {
            if (!_scanDialogShown)
            {
                _kioskMessageWindowXL = new KioskMessageWindowXL();
                _kioskMessageWindowXL.LabelDatabaseKeys = "Common.No,Common.Yes";
                _kioskMessageWindowXL.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.OK";
                _kioskMessageWindowXL.MessageDatabaseKey = "FormDocumentReviewXL.ScanAnotherDoc";
                _kioskMessageWindowXL.BackgroundDatabaseKey = "Dialog.Background.Question";
                _kioskMessageWindowXL.Topmost = true;
                // While this modal call runs, a timeout or start-over can call CloseScanDialog,
                // which nulls the field; the check below then skips handling the answer.
                _kioskMessageWindowXL.ShowDialog();
                if (_kioskMessageWindowXL == null)
                    return;
                // Yes starts a new scan and leaves the flag false, so the question can be asked
                // again on the next scan; any other answer sets the flag.
                if (_kioskMessageWindowXL.ButtonPressed == 1) // Button #2, "Yes"
                    MyController.ScanNewDocument();
                else
                    _scanDialogShown = true;
                // Cleared so CloseScanDialog does not try to close a window that has already been
                // dismissed.
                _kioskMessageWindowXL = null;
            }
        }

        private void CloseScanDialog()
        {
            if (_kioskMessageWindowXL != null)
            {
                _kioskMessageWindowXL.Close();
                _kioskMessageWindowXL = null;
            }
        }

        private void MyController_ShowWaitDialog()
        {
            // Built only once and reused on later calls, because CloseWaitDialog disposes it and
            // sets the field back to null.
            if (_pleaseWaitDlg == null)
            {
                // Set up the pleawWaitDialog. I'm doing this here instead of in the ActivatedHandler so that
                // if things move slowly, it will show up sooner
                _pleaseWaitDlg = new KioskMessageBoxXL();
                _pleaseWaitDlg.TextColor = Color.White;
                _pleaseWaitDlg.MessageDatabaseKey = "Dialog.PleaseWait";
                _pleaseWaitDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _pleaseWaitDlg.MessageFontCategory = Velneto.RetailPlatform.Media.TextCategory.HowToPayFormMessage;
                _pleaseWaitDlg.SendToBack();
                _pleaseWaitDlg.Visible = false;
                _pleaseWaitDlg.TopMost = true;   // Need to do this so it doesn't stop showing
                _pleaseWaitDlg.StartPosition = FormStartPosition.Manual;   
                // Centres the box over the form. For example, a form at (0,0) that is 1920 wide,
                // with a 400-wide box, gives x = (1920 - 400) / 2 = 760.
                _pleaseWaitDlg.Location = new Point(this.Location.X + (Width - _pleaseWaitDlg.Width) / 2,
                                                    this.Location.Y + (Height - _pleaseWaitDlg.Height) / 2);
            }
            Cursor = Cursors.Default;
            _pleaseWaitDlg.Show(this);
            // Forces a paint now, because the work that follows may keep the message loop from
            // painting the box.
            _pleaseWaitDlg.Update(); // Needed so that it will show this immediately
        }

        private void MyController_CloseWaitDialog()
        {
            // The controller may raise this event off the UI thread, so the method calls itself
            // again on the UI thread and waits for it.
            if (InvokeRequired)
            {
                Invoke(new CloseWaitDialogHandler(MyController_CloseWaitDialog));
                return;
            }
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.Close();
                _pleaseWaitDlg.Dispose();
                _pleaseWaitDlg = null;
            }

            // BeginInvoke posts SetupPDFViewer to the message loop, so the preview loads after
            // this event handler returns rather than inside the controller's raise; navigation is
            // enabled before the preview finishes.
            BeginInvoke(new MethodInvoker(this.SetupPDFViewer));
            MyController.NavAvailable = true;
        }


        /// <summary>
        /// Tears down the hosted WPF content. Any exception is logged with its message only, and
        /// the container reference is still cleared unless the failure happens earlier in the
        /// block.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    var childFrameworkElement = elementHost.Child as FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // Binds a delegate to ElementHost's own handler by its method name, so
                        // removing it detaches the size-change subscription that the host placed
                        // on its child.
                        var eventHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost,
                                                                                             "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= eventHandler;
                    }

                    elementHost.Child = null;
                    // Remove the wpf controls from the ElementHost
                    elementHost.Dispose();
                    // The child is cleared first, then the host is disposed and detached from this
                    // form's controls before the field is dropped.
                    elementHost.Parent = null;
                    elementHost = null;
                }

                _documentReviewContainer = null;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only for an explicit Dispose; the base Dispose is called in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_documentReviewContainer != null)
                {
                    _documentReviewContainer.Cleanup();
                }
                // MyController is null when the controller is not an IController, so
                // ClearOutEverything is skipped.
                if (MyController != null)
                {
                    MyController.ClearOutEverything();
                }
                // Runs after Cleanup, because it sets _documentReviewContainer to null.
                DisposeElementHostControls();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        { 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocumentReview2XL));
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._documentReviewContainer = new Velneto.PM.Views.Preview.DocumentReview2Container();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 8;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = _documentReviewContainer;
            // 
            // FormDocumentReview2XL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormDocumentReview2XL";
            this.Text = "FormDocumentReview2XL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion
        }
}
