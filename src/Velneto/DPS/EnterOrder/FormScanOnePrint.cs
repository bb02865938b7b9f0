/*
 * Runs the single-print scanning screen, building on the many-prints scan form with an Accept
 * button and a scan-size drop list. All scanning work goes through the controller, seen as
 * ScannerDeviceInterface3. Each status update reads EnableAccept, EnableRetryOrderKey and
 * RetryLabel from the controller to set which controls show or respond. The Retry button hands the
 * selected size to the controller before asking it to rescan. The size list is rebuilt on
 * activation and on every invalidation, and invalidation puts back the prior selection and state.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.DPS.EnterOrder
{

    /// <summary>	
    /// Summary description for FormScanOnePrint.
    /// </summary>
    /// <remarks>
    /// NOTE:
    ///     Be sure to NEVER change the order in which controls are built, eg. adding a new control
    ///		always add it to the END OF ALL THE CONTROLS, don't insert it between existing ones.
    ///		</remarks>
    public class FormScanOnePrint : Velneto.DPS.EnterOrder.FormScanManyPrints
    {
        /// <summary>
        ///  Interface used to control the scanning
        /// </summary>
        public interface ScannerDeviceInterface3 : FormScanManyPrints.ScannerDeviceInterface2, Velneto.DPS.AppObjects.ScannerDeviceInterface
        {
            bool EnableAccept { get; }
            string ScanSize { set; }
            String RetryLabel { get; }
            void Accept();
        }

        // Members
        protected Velneto.RetailPlatform.Gui.WinForm.DropList dlistScanSize;
        private System.ComponentModel.IContainer components;
        private TransparentLabel lblAccept;
        private ImageButton AcceptScanButton;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FormScanOnePrint(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
			// Runs after InitializeComponent, so these keys replace whatever the base form gave
			// the inherited clear-error button and label.
			ClearErrorButton.DatabaseKey = "FormPreviewOrder.btnRotateLeft";
			lblClearError.DatabaseKey = "FormPreviewOrder.lblRotateLeft";
		}
		
        /// <summary>
        /// Helper that return the controller as a ScannerDeviceInterface Object
        /// </summary>
		private FormScanOnePrint.ScannerDeviceInterface3 MyController
		{
			get
			{
				// Callers dereference this result without checking it, so the controller must
				// implement ScannerDeviceInterface3.
				return Controller as FormScanOnePrint.ScannerDeviceInterface3;
			}
		}

        /// <summary>
        /// Called when form is activated - we need to update the all sizes list
        /// </summary>
        public override void KioskViewActivated()
        {
            // Rebuilding first resets the selection to the auto-detect entry before the base class
            // handles activation.
            this.UpdateScanSizeList();

            base.KioskViewActivated();
        }

        /// <summary>
        /// StatusUpdateHandler - Invoked when we have a status update to display
        /// </summary>
        /// <param name="DatabaseKey">Database Key that points to status message</param>
        /// <param name="TotalScanned">Total number of prints that have been scanned</param>
        protected override void StatusUpdate(string DatabaseKey, int TotalScanned)
        {
            // Make sure we are on the same thread that created the description controls
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the same call on the UI thread and returns at once, so the
                // control updates below only run on that thread.
                BeginInvoke(new StatusUpdateHandler(this.StatusUpdate), new object[] { DatabaseKey, TotalScanned });
                return;
            }
            // Both controls are shown or hidden again on every update, so they follow the
            // controller's current EnableAccept.
            AcceptScanButton.Visible = MyController.EnableAccept;
            lblAccept.Visible = MyController.EnableAccept;
			// The size choice only matters for a retry, so the list responds only while the
			// controller allows one; the color key makes the text look disabled to match.
			if ( MyController.EnableRetryOrderKey() )
			{
				dlistScanSize.Enabled = true;
                dlistScanSize.TextColorKey = "Text.enabled";
			}
			else
			{
				dlistScanSize.Enabled = false;
                dlistScanSize.TextColorKey = "Text.disabled";
			}
			// The retry label text is chosen by the controller on each update instead of being
			// fixed in the designer.
			lblRetry.DatabaseKey = MyController.RetryLabel;
			// Call our base class		
			base.StatusUpdate(DatabaseKey, TotalScanned);
        }

        /// <summary>
        /// This is move to a virtual function called by the controller
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void RetryOrderButton_Click(object sender, System.EventArgs e)
        {
			// Call on teh controller to do teh work here
			MyController.ScanSize = dlistScanSize.SelectedText;
			// ScanSize must be set before RetryOrder, or the rescan would not use the size just
			// chosen.
			MyController.RetryOrder();
        }

        /// <summary>
        /// This function(s) updates the Scan Size drop handler
        /// </summary>
		private void UpdateScanSizeList()
        {
            if ( dlistScanSize != null )
            {
				// Seven entries with auto-detect at index 0; the other keys pass through
				// GetMetricOrEnglishKey, which picks the key for the active unit system.
				var dbKeys = new System.Collections.Generic.List<string>(new string[7] {"FormScanOne.AutoDetect",
					MediaSupport.Instance.GetMetricOrEnglishKey("2.5x3.25"),
					MediaSupport.Instance.GetMetricOrEnglishKey("3.5x5"),
					MediaSupport.Instance.GetMetricOrEnglishKey("4x6"),
					MediaSupport.Instance.GetMetricOrEnglishKey("5x7"),
					MediaSupport.Instance.GetMetricOrEnglishKey("8x10"),
					MediaSupport.Instance.GetMetricOrEnglishKey("FormScanOne.FullSize")});
			    dlistScanSize.ListItemDBKeys = dbKeys;
			    // Every rebuild resets the list to auto-detect, enabled, with the enabled color.
			    dlistScanSize.SelectedIndex = 0;
                dlistScanSize.Enabled = true;
                dlistScanSize.TextColorKey = "Text.enabled";
                dlistScanSize.Update();
            }
        }

        /// <summary>
        /// Validate size list anytime we are invalidated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
             // Update the size list, keeping the current selection and state
            int selectedIndex = dlistScanSize != null ? dlistScanSize.SelectedIndex : -1;
            // State is saved before the rebuild because the rebuild resets it. For example, index
            // 3 while disabled comes back as index 3, still disabled, instead of index 0 and
            // enabled.
            bool listEnabled = dlistScanSize != null && dlistScanSize.Enabled;
            string colorKey = dlistScanSize != null ? dlistScanSize.TextColorKey : null;
            this.UpdateScanSizeList();
            // selectedIndex is -1 when the list is null or has no selection; then the rebuild's
            // defaults stay.
            if ( dlistScanSize != null && selectedIndex >= 0 )
            {
                dlistScanSize.SelectedIndex = selectedIndex;
                dlistScanSize.Enabled = listEnabled;
                dlistScanSize.TextColorKey = colorKey;
            }

            // Call our base class
            base.OnInvalidated(e);
        }

        /// <summary>
        /// Accept current scanned order
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AcceptScanButton_Click(object sender, EventArgs e)
        {
            // The controller decides what accepting the current scan means.
            MyController.Accept();
        }

        /// <summary>
        /// Cleaning up
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the designer container is disposed here; the base form disposes its own
                // resources.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Generated Code
        /// <summary>
        /// Generated code for designer
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAccept = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AcceptScanButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.dlistScanSize = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.SuspendLayout();
            // 
            // PauseFilmButton
            // 
            this.PauseFilmButton.DatabaseKey = "FormScanOnePrint.CancelScan";
            // 
            // RetryOrderButton
            // 
            this.RetryOrderButton.DatabaseKey = "FormScanOnePrint.Scan";
            // 
            // lblAccept
            // 
            this.lblAccept.DatabaseKey = "FormPreviewOrder.lblAccept";
            this.lblAccept.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAccept.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.lblAccept.ForeColor = System.Drawing.Color.Black;
            this.lblAccept.IdentifierForControl = null;
            this.lblAccept.Location = new System.Drawing.Point(667, 455);
            this.lblAccept.Name = "lblAccept";
            this.lblAccept.Size = new System.Drawing.Size(110, 54);
            this.lblAccept.StaticContentControl = true;
            this.lblAccept.TabIndex = 68;
            this.lblAccept.Text = "Cancel Scan";
            this.lblAccept.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAccept.TextAlignLocked = false;
            this.lblAccept.TextColorKey = null;
            this.lblAccept.TextDatabaseKey = "FormPreviewOrder.lblAccept";
            this.lblAccept.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.lblAccept.TextMargin = 0;
            this.lblAccept.TextOpacity = ((System.Byte)(255));
            this.lblAccept.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAccept.TextUseParentText = true;
            this.lblAccept.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AcceptScanButton
            // 
            this.AcceptScanButton.DatabaseKey = "FormPreviewOrder.btnAccept";
            this.AcceptScanButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AcceptScanButton.Hilighted = false;
            this.AcceptScanButton.IdentifierForControl = null;
            this.AcceptScanButton.Location = new System.Drawing.Point(694, 399);
            this.AcceptScanButton.Name = "AcceptScanButton";
            this.AcceptScanButton.Size = new System.Drawing.Size(56, 56);
            this.AcceptScanButton.StaticContentControl = true;
            this.AcceptScanButton.TabIndex = 67;
            this.AcceptScanButton.Text = null;
            this.AcceptScanButton.TextAlignLocked = false;
            this.AcceptScanButton.TextColorKey = null;
            this.AcceptScanButton.TextDatabaseKey = null;
            this.AcceptScanButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AcceptScanButton.TextMargin = 0;
            this.AcceptScanButton.TextOpacity = ((System.Byte)(255));
            this.AcceptScanButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AcceptScanButton.TextUseParentText = false;
            this.AcceptScanButton.Trimming = System.Drawing.StringTrimming.Word;
            this.AcceptScanButton.Click += new System.EventHandler(this.AcceptScanButton_Click);
            // 
            // dlistScanSize
            // 
            this.dlistScanSize.ListBottomImageDBKey = "FormPreview.LayoutListBottom";
            this.dlistScanSize.ListItemImageDBKey = "FormPreview.LayoutListItem";
            this.dlistScanSize.ListSelectionImageDBKey = "FormPreview.LayoutListSelection";
            this.dlistScanSize.ListTopImageDBKey = "FormPreview.LayoutListTop";
            this.dlistScanSize.Location = new System.Drawing.Point(689, 530);
            this.dlistScanSize.Name = "dlistScanSize";
            this.dlistScanSize.Size = new System.Drawing.Size(81, 33);
            this.dlistScanSize.TabIndex = 210;
            this.dlistScanSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dlistScanSize.TextAlignLocked = false;
            this.dlistScanSize.TextColorKey = null;
            this.dlistScanSize.TextDatabaseKey = "";
            this.dlistScanSize.TextFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.dlistScanSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
            this.dlistScanSize.TextLangLoaded = "English - US";
            this.dlistScanSize.TextLoaded = null;
            this.dlistScanSize.TextMargin = 7;
            this.dlistScanSize.TextOpacity = ((System.Byte)(255));
            this.dlistScanSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dlistScanSize.TextUseParentText = true;
            // 
            // FormScanOnePrint
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.dlistScanSize);
            this.Controls.Add(this.lblAccept);
            this.Controls.Add(this.AcceptScanButton);
            this.Name = "FormScanOnePrint";
            this.Controls.SetChildIndex(this.lblRetry, 0);
            this.Controls.SetChildIndex(this.ClearErrorButton, 0);
            this.Controls.SetChildIndex(this.lblClearError, 0);
            this.Controls.SetChildIndex(this.PauseFilmButton, 0);
            this.Controls.SetChildIndex(this.RetryOrderButton, 0);
            this.Controls.SetChildIndex(this.lblNumScanned, 0);
            this.Controls.SetChildIndex(this.txtTotalAccepted, 0);
            this.Controls.SetChildIndex(this.lblNumAccepted, 0);
            this.Controls.SetChildIndex(this.ReverseFilmButton, 0);
            this.Controls.SetChildIndex(this.ForwardFilmButton, 0);
            this.Controls.SetChildIndex(this.lblAdvanceFilm, 0);
            this.Controls.SetChildIndex(this.lblReverseFilm, 0);
            this.Controls.SetChildIndex(this.AcceptScanButton, 0);
            this.Controls.SetChildIndex(this.lblAccept, 0);
            this.Controls.SetChildIndex(this.dlistScanSize, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
