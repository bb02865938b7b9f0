/*
 * A kiosk checkout screen that shows the progress of a copy run driven by its controller and, if
 * some items fail, asks the user how to go on. On activation it resets its display, subscribes to
 * the controller's OnProgress event and then calls DoBegin. Each progress event is moved to the UI
 * thread, updates the counts and the bar, and rebuilds the list of incomplete products whenever
 * the failure count rises. At 100 percent with no failures it unsubscribes, calls LeavingForm and
 * moves forward; with failures it shows the explanation and two remove buttons. Each button tells
 * the controller what to do, unsubscribes and navigates, and Cancel goes back rather than forward.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.PM.Views.Checkout
{
	// This form's controller should implement the IController interface defined below.
	// The controller will in turn call form methods to be described below.
	public class FormCopyProgressCheckoutXL : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskNavigationPanelSettings
	{
		#region Constructors...
		public FormCopyProgressCheckoutXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormCopyProgressCheckoutXL");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		// Required by the WinForms designer
		protected void InitializeComponent()
		{
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.ProgressText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.totalImages = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imagesCopied = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imagesFailed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.totalImagesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imagesCopiedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imagesFailedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.incompleteProductsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.removeProductsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.removeImagesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.explainLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// ProgressBar
			// 
			this.ProgressBar.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ProgressBar.Location = new System.Drawing.Point(302, 380);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(855, 50);
			this.ProgressBar.TabIndex = 9;
			// 
			// ProgressText
			// 
			this.ProgressText.DatabaseKey = "FormCopyProgress.MessageTextKey";
			this.ProgressText.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.ProgressText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.ProgressText.ForeColor = System.Drawing.Color.Black;
			this.ProgressText.IdentifierForControl = null;
			this.ProgressText.Location = new System.Drawing.Point(37, 192);
			this.ProgressText.Name = "ProgressText";
			this.ProgressText.Size = new System.Drawing.Size(1368, 163);
			this.ProgressText.StaticContentControl = true;
			this.ProgressText.TabIndex = 8;
			this.ProgressText.Text = "label";
			this.ProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ProgressText.TextAlignLocked = false;
			this.ProgressText.TextColorKey = null;
			this.ProgressText.TextDatabaseKey = "FormCopyProgress.MessageTextKey";
			this.ProgressText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.ProgressText.TextMargin = 0;
			this.ProgressText.TextOpacity = 255;
			this.ProgressText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ProgressText.TextUseParentText = true;
			this.ProgressText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// totalImages
			// 
			this.totalImages.DatabaseKey = "";
			this.totalImages.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.totalImages.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.totalImages.ForeColor = System.Drawing.Color.Black;
			this.totalImages.IdentifierForControl = null;
			this.totalImages.Location = new System.Drawing.Point(273, 508);
			this.totalImages.Name = "totalImages";
			this.totalImages.Size = new System.Drawing.Size(101, 37);
			this.totalImages.StaticContentControl = true;
			this.totalImages.TabIndex = 10;
			this.totalImages.Text = "1000";
			this.totalImages.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.totalImages.TextAlignLocked = false;
			this.totalImages.TextColorKey = null;
			this.totalImages.TextDatabaseKey = "";
			this.totalImages.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.totalImages.TextMargin = 0;
			this.totalImages.TextOpacity = 255;
			this.totalImages.TextTrimming = System.Drawing.StringTrimming.Word;
			this.totalImages.TextUseParentText = true;
			this.totalImages.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imagesCopied
			// 
			this.imagesCopied.DatabaseKey = "";
			this.imagesCopied.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.imagesCopied.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesCopied.ForeColor = System.Drawing.Color.Black;
			this.imagesCopied.IdentifierForControl = null;
			this.imagesCopied.Location = new System.Drawing.Point(278, 571);
			this.imagesCopied.Name = "imagesCopied";
			this.imagesCopied.Size = new System.Drawing.Size(96, 37);
			this.imagesCopied.StaticContentControl = true;
			this.imagesCopied.TabIndex = 11;
			this.imagesCopied.Text = "750";
			this.imagesCopied.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.imagesCopied.TextAlignLocked = false;
			this.imagesCopied.TextColorKey = null;
			this.imagesCopied.TextDatabaseKey = "";
			this.imagesCopied.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesCopied.TextMargin = 0;
			this.imagesCopied.TextOpacity = 255;
			this.imagesCopied.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imagesCopied.TextUseParentText = true;
			this.imagesCopied.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imagesFailed
			// 
			this.imagesFailed.DatabaseKey = "";
			this.imagesFailed.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.imagesFailed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesFailed.ForeColor = System.Drawing.Color.Black;
			this.imagesFailed.IdentifierForControl = null;
			this.imagesFailed.Location = new System.Drawing.Point(297, 660);
			this.imagesFailed.Name = "imagesFailed";
			this.imagesFailed.Size = new System.Drawing.Size(74, 37);
			this.imagesFailed.StaticContentControl = true;
			this.imagesFailed.TabIndex = 12;
			this.imagesFailed.Text = "100";
			this.imagesFailed.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.imagesFailed.TextAlignLocked = false;
			this.imagesFailed.TextColorKey = null;
			this.imagesFailed.TextDatabaseKey = "";
			this.imagesFailed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesFailed.TextMargin = 0;
			this.imagesFailed.TextOpacity = 255;
			this.imagesFailed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imagesFailed.TextUseParentText = true;
			this.imagesFailed.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// totalImagesLabel
			// 
			this.totalImagesLabel.DatabaseKey = "FormCopyProgressCheckout.TotalToCopy";
			this.totalImagesLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.totalImagesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.totalImagesLabel.ForeColor = System.Drawing.Color.Black;
			this.totalImagesLabel.IdentifierForControl = null;
			this.totalImagesLabel.Location = new System.Drawing.Point(422, 508);
			this.totalImagesLabel.Name = "totalImagesLabel";
			this.totalImagesLabel.Size = new System.Drawing.Size(336, 37);
			this.totalImagesLabel.StaticContentControl = true;
			this.totalImagesLabel.TabIndex = 13;
			this.totalImagesLabel.Text = "label";
			this.totalImagesLabel.TextAlignLocked = false;
			this.totalImagesLabel.TextColorKey = null;
			this.totalImagesLabel.TextDatabaseKey = "FormCopyProgressCheckout.TotalToCopy";
			this.totalImagesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.totalImagesLabel.TextMargin = 0;
			this.totalImagesLabel.TextOpacity = 255;
			this.totalImagesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.totalImagesLabel.TextUseParentText = true;
			this.totalImagesLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imagesCopiedLabel
			// 
			this.imagesCopiedLabel.DatabaseKey = "FormCopyProgressCheckout.NumberSuccessful";
			this.imagesCopiedLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.imagesCopiedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesCopiedLabel.ForeColor = System.Drawing.Color.Black;
			this.imagesCopiedLabel.IdentifierForControl = null;
			this.imagesCopiedLabel.Location = new System.Drawing.Point(422, 571);
			this.imagesCopiedLabel.Name = "imagesCopiedLabel";
			this.imagesCopiedLabel.Size = new System.Drawing.Size(336, 70);
			this.imagesCopiedLabel.StaticContentControl = true;
			this.imagesCopiedLabel.TabIndex = 14;
			this.imagesCopiedLabel.Text = "label";
			this.imagesCopiedLabel.TextAlignLocked = false;
			this.imagesCopiedLabel.TextColorKey = null;
			this.imagesCopiedLabel.TextDatabaseKey = "FormCopyProgressCheckout.NumberSuccessful";
			this.imagesCopiedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesCopiedLabel.TextMargin = 0;
			this.imagesCopiedLabel.TextOpacity = 255;
			this.imagesCopiedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imagesCopiedLabel.TextUseParentText = true;
			this.imagesCopiedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imagesFailedLabel
			// 
			this.imagesFailedLabel.DatabaseKey = "FormCopyProgressCheckout.NumberFailed";
			this.imagesFailedLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.imagesFailedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesFailedLabel.ForeColor = System.Drawing.Color.Black;
			this.imagesFailedLabel.IdentifierForControl = null;
			this.imagesFailedLabel.Location = new System.Drawing.Point(422, 660);
			this.imagesFailedLabel.Name = "imagesFailedLabel";
			this.imagesFailedLabel.Size = new System.Drawing.Size(336, 120);
			this.imagesFailedLabel.StaticContentControl = true;
			this.imagesFailedLabel.TabIndex = 15;
			this.imagesFailedLabel.Text = "label";
			this.imagesFailedLabel.TextAlignLocked = false;
			this.imagesFailedLabel.TextColorKey = null;
			this.imagesFailedLabel.TextDatabaseKey = "FormCopyProgressCheckout.NumberFailed";
			this.imagesFailedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.imagesFailedLabel.TextMargin = 0;
			this.imagesFailedLabel.TextOpacity = 255;
			this.imagesFailedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imagesFailedLabel.TextUseParentText = true;
			this.imagesFailedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// cancelButton
			// 
			this.cancelButton.ButtonSize = new System.Drawing.Size(79, 79);
			this.cancelButton.Checked = false;
			this.cancelButton.DatabaseKey = "Common.SmallRedCancel";
			this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.cancelButton.Hilighted = false;
			this.cancelButton.IdentifierForControl = null;
			this.cancelButton.Location = new System.Drawing.Point(1594, 265);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.SecureLogging = false;
			this.cancelButton.Size = new System.Drawing.Size(214, 165);
			this.cancelButton.StaticContentControl = true;
			this.cancelButton.TabIndex = 16;
			this.cancelButton.Text = "cancelButton";
			this.cancelButton.TextAlignLocked = false;
			this.cancelButton.TextColorKey = "Dialog.ButtonText";
			this.cancelButton.TextDatabaseKey = "Common.Cancel";
			this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.cancelButton.TextMargin = 0;
			this.cancelButton.TextOpacity = 255;
			this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.TextUseParentText = false;
			this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// incompleteProductsLabel
			// 
			this.incompleteProductsLabel.DatabaseKey = "FormCopyProgressCheckout.IncompleteProducts";
			this.incompleteProductsLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.incompleteProductsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.incompleteProductsLabel.ForeColor = System.Drawing.Color.Black;
			this.incompleteProductsLabel.IdentifierForControl = null;
			this.incompleteProductsLabel.Location = new System.Drawing.Point(813, 448);
			this.incompleteProductsLabel.Name = "incompleteProductsLabel";
			this.incompleteProductsLabel.Size = new System.Drawing.Size(344, 97);
			this.incompleteProductsLabel.StaticContentControl = true;
			this.incompleteProductsLabel.TabIndex = 17;
			this.incompleteProductsLabel.Text = "label";
			this.incompleteProductsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.incompleteProductsLabel.TextAlignLocked = false;
			this.incompleteProductsLabel.TextColorKey = null;
			this.incompleteProductsLabel.TextDatabaseKey = "FormCopyProgressCheckout.IncompleteProducts";
			this.incompleteProductsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.incompleteProductsLabel.TextMargin = 0;
			this.incompleteProductsLabel.TextOpacity = 255;
			this.incompleteProductsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.incompleteProductsLabel.TextUseParentText = true;
			this.incompleteProductsLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// removeProductsButton
			// 
			this.removeProductsButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.removeProductsButton.Checked = false;
			this.removeProductsButton.DatabaseKey = "FormCopyProgressCheckoutXL.RemoveProducts";
			this.removeProductsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.removeProductsButton.Hilighted = false;
			this.removeProductsButton.IdentifierForControl = null;
			this.removeProductsButton.Location = new System.Drawing.Point(427, 941);
			this.removeProductsButton.Name = "removeProductsButton";
			this.removeProductsButton.SecureLogging = false;
			this.removeProductsButton.Size = new System.Drawing.Size(253, 127);
			this.removeProductsButton.StaticContentControl = true;
			this.removeProductsButton.TabIndex = 22;
			this.removeProductsButton.Text = "imageButtonWithLabel1";
			this.removeProductsButton.TextAlignLocked = false;
			this.removeProductsButton.TextColorKey = "Dialog.ButtonText";
			this.removeProductsButton.TextDatabaseKey = "Common.No";
			this.removeProductsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.removeProductsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.removeProductsButton.TextMargin = 0;
			this.removeProductsButton.TextOpacity = 255;
			this.removeProductsButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.removeProductsButton.TextUseParentText = false;
			this.removeProductsButton.Trimming = System.Drawing.StringTrimming.Word;
			this.removeProductsButton.UseVisualStyleBackColor = true;
			this.removeProductsButton.Click += new System.EventHandler(this.removeProductsButton_Click);
			// 
			// removeImagesButton
			// 
			this.removeImagesButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.removeImagesButton.Checked = false;
			this.removeImagesButton.DatabaseKey = "FormCopyProgressCheckoutXL.RemoveImages";
			this.removeImagesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.removeImagesButton.Hilighted = false;
			this.removeImagesButton.IdentifierForControl = null;
			this.removeImagesButton.Location = new System.Drawing.Point(765, 941);
			this.removeImagesButton.Name = "removeImagesButton";
			this.removeImagesButton.SecureLogging = false;
			this.removeImagesButton.Size = new System.Drawing.Size(253, 127);
			this.removeImagesButton.StaticContentControl = true;
			this.removeImagesButton.TabIndex = 23;
			this.removeImagesButton.Text = "imageButtonWithLabel2";
			this.removeImagesButton.TextAlignLocked = false;
			this.removeImagesButton.TextColorKey = "Dialog.ButtonText";
			this.removeImagesButton.TextDatabaseKey = "Common.Yes";
			this.removeImagesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
			this.removeImagesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.removeImagesButton.TextMargin = 0;
			this.removeImagesButton.TextOpacity = 255;
			this.removeImagesButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.removeImagesButton.TextUseParentText = false;
			this.removeImagesButton.Trimming = System.Drawing.StringTrimming.Word;
			this.removeImagesButton.UseVisualStyleBackColor = true;
			this.removeImagesButton.Click += new System.EventHandler(this.removeImagesButton_Click);
			// 
			// explainLabel
			// 
			this.explainLabel.DatabaseKey = "FormCopyProgressCheckout.Explain";
			this.explainLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.explainLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
			this.explainLabel.ForeColor = System.Drawing.Color.Black;
			this.explainLabel.IdentifierForControl = null;
			this.explainLabel.Location = new System.Drawing.Point(297, 780);
			this.explainLabel.Name = "explainLabel";
			this.explainLabel.Size = new System.Drawing.Size(860, 158);
			this.explainLabel.StaticContentControl = true;
			this.explainLabel.TabIndex = 24;
			this.explainLabel.Text = "label";
			this.explainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.explainLabel.TextAlignLocked = false;
			this.explainLabel.TextColorKey = null;
			this.explainLabel.TextDatabaseKey = "FormCopyProgressCheckout.Explain";
			this.explainLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
			this.explainLabel.TextMargin = 0;
			this.explainLabel.TextOpacity = 255;
			this.explainLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.explainLabel.TextUseParentText = true;
			this.explainLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormCopyProgressCheckoutXL
			// 
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.explainLabel);
			this.Controls.Add(this.removeImagesButton);
			this.Controls.Add(this.removeProductsButton);
			this.Controls.Add(this.incompleteProductsLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.imagesFailedLabel);
			this.Controls.Add(this.imagesCopiedLabel);
			this.Controls.Add(this.totalImagesLabel);
			this.Controls.Add(this.imagesFailed);
			this.Controls.Add(this.imagesCopied);
			this.Controls.Add(this.totalImages);
			this.Controls.Add(this.ProgressBar);
			this.Controls.Add(this.ProgressText);
			this.MinimumSize = new System.Drawing.Size(1918, 1034);
			this.Name = "FormCopyProgressCheckoutXL";
			this.Controls.SetChildIndex(this.ProgressText, 0);
			this.Controls.SetChildIndex(this.ProgressBar, 0);
			this.Controls.SetChildIndex(this.totalImages, 0);
			this.Controls.SetChildIndex(this.imagesCopied, 0);
			this.Controls.SetChildIndex(this.imagesFailed, 0);
			this.Controls.SetChildIndex(this.totalImagesLabel, 0);
			this.Controls.SetChildIndex(this.imagesCopiedLabel, 0);
			this.Controls.SetChildIndex(this.imagesFailedLabel, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.incompleteProductsLabel, 0);
			this.Controls.SetChildIndex(this.removeProductsButton, 0);
			this.Controls.SetChildIndex(this.removeImagesButton, 0);
			this.Controls.SetChildIndex(this.explainLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion Constructors...

		#region Events...

		// This arg can be extended to give periodic updates of progress.
		// (i.e., no need to create a new arg type with the same base class)
		// (Interface changes require re-coding on both sides)
		public class ProgressArgs : EventArgs
		{
			public int TotalItems { get; set; }
			public int Successful { get; set; }
			public int Failed { get; set; }
			/// <summary>
			/// Assigned straight to the progress bar, whose range is left at the default 0 to 100,
			/// so a value outside that range makes the assignment throw; reaching 100 is what ends
			/// the run in MyController_OnProgress.
			/// </summary>
			public int PercentDone { get; set; }
		}

		// The form will register with the controller to receive these events
		public delegate void ProgressHandler(object controller, ProgressArgs progressInfo);
		#endregion Events...

		#region Properties...
		public IController MyController
		{
			// Yields null when the base Controller does not implement IController, so every call
			// made through this property needs a controller that does.
			get { return Controller as IController; }
		}

		#endregion Properties...


	    /// <summary>
	    /// One row of the incomplete-products list; ProductKey is looked up as a text key to get
	    /// the name shown on screen.
	    /// </summary>
	    public class ProductLineItem
	    {
	        public int Quantity { get; set; }
	        public string ProductKey { get; set; }
	    }

		// This is the interface that this form's controller must support
		public interface IController
		{
			event ProgressHandler OnProgress; // Form adds a handler for this event
			void EnteringForm();	// Form calls at its KioskViewActivated method

			// Start copying if there isn't a secondary request
			// that needs to be satisfied first (e.g., pin code
			// validation) - 'secondary' meaning other than a request
			// to copy which may have kicked off this form in the
			// first place
			void DoBegin();

			void DoCancel(); // Cancel current operation (abort the copying process)
			/// <summary>
			/// Read each time the failure count rises; the form reads its Count, so it must not be
			/// null at that point.
			/// </summary>
			List<ProductLineItem> IncompleteProductList { get; }
			void RemoveIncompleteProducts();
			void RemoveMissingImages();
			void LeavingForm(); // Form calls on its Handle routines
			string InputMediaCategory { get; }
		}

		// This section contains the methods that would be called by the controller
		// (in lieu of requiring that the controller have 'hooks' into this form's
		// stuff). The form would need to call Invoke to make sure the call
		// went to the appropriate thread. A controller-initiated call would occur
		// in its process thread.
		#region Controller methods...
		public void KioskViewActivated()
		{
			// Hides every failure-related control, so a revisit starts from the plain progress
			// view.
			explainLabel.Visible = removeImagesButton.Visible = removeProductsButton.Visible =
				incompleteProductsLabel.Visible = imagesFailed.Visible = imagesFailedLabel.Visible = false;

			totalImages.Text = " "; // Prevent stale values if error occurs
			imagesCopied.Text = " ";
			ProgressBar.Value = 0;
			Done = false;
			ReallyDone = false;
			Update();
			// Reset to zero so that the first update with any failures triggers a rebuild of the
			// product list.
			mNumFailed = 0;
			// Removes and disposes product-line labels left from an earlier visit.
			ClearProductLines(productIDs);
			ClearProductLines(quantities);

			MyController.EnteringForm();

			// Set the base progress text
			// (to be extended according to device status)

			ProgressText.TextDatabaseKey = "FormCopyProgressCheckout.Instructions." + MyController.InputMediaCategory;

			// Subscribes before DoBegin, so progress raised as soon as copying starts reaches this
			// form.
			MyController.OnProgress += MyController_OnProgress;
			MyController.DoBegin();
		}

		/// <summary>
		/// Takes a null list as nothing to clear; otherwise removes each label from the form,
		/// disposes it and empties the list.
		/// </summary>
		private void ClearProductLines(List<TransparentLabel> labels)
		{
			if (labels == null)
				return;
			foreach (TransparentLabel label in labels)
			{
				Controls.Remove(label);
				label.Dispose();
			}
			labels.Clear();
		}

		void MyController_OnProgress(object controller, ProgressArgs progressInfo)
		{
			if (InvokeRequired)
			{
				// Invoke blocks the controller's thread until the UI thread has run the same
				// handler with the same arguments.
				Invoke(new Action(() => MyController_OnProgress(controller, progressInfo)));
				return;
			}

			if (!ReallyDone)
			{
				// The idle timeout stays off while copying runs and is turned back on only when
				// the run ends with failures.
				KioskIdleTimeout.Enabled = false;

				totalImages.Text = progressInfo.TotalItems.ToString();
				imagesCopied.Text = progressInfo.Successful.ToString();
				imagesFailed.Text = progressInfo.Failed.ToString();
				imagesFailed.Visible = imagesFailedLabel.Visible = (progressInfo.Failed > 0);

				ProgressBar.Value = progressInfo.PercentDone;

				// Rebuilds only when failures rise: updates with Failed 0, 2, 2, 3 rebuild the
				// list at 2 and again at 3.
				if (progressInfo.Failed > mNumFailed)
				{
					mNumFailed = progressInfo.Failed;

					// Clear the product lines of an earlier update
					if (productIDs != null)
					{
						foreach (TransparentLabel productLabel in productIDs)
						{
							Controls.Remove(productLabel);
							productLabel.Dispose();
						}
					}

					if (quantities != null)
					{
						foreach (TransparentLabel quantityLabel in quantities)
						{
							Controls.Remove(quantityLabel);
							quantityLabel.Dispose();
						}
					}

					List<ProductLineItem> incompleteProducts = MyController.IncompleteProductList;
					// Fresh lists replace the old ones, whose labels were removed and disposed
					// just above.
					quantities = new List<TransparentLabel>();
					productIDs = new List<TransparentLabel>();
					// Starts at the same height as imagesCopiedLabel and moves 60 pixels per item,
					// so three items sit at 571, 631 and 691.
					int top = 571;
					incompleteProductsLabel.Visible = incompleteProducts.Count > 0;
					incompleteProductsLabel.BringToFront();

					// One line per incomplete product: quantity, then product name
					foreach (ProductLineItem item in incompleteProducts)
					{
						TransparentLabel quantityLabel = new TransparentLabel();
						quantityLabel.Size = new Size(40, 37);
						quantityLabel.Location = new Point(813, top);
						quantityLabel.TextFontCategory = TextCategory.ListItem;
						quantityLabel.Text = item.Quantity.ToString();
						quantityLabel.Visible = true;
						Controls.Add(quantityLabel);
						quantityLabel.BringToFront();
						quantities.Add(quantityLabel);

						TransparentLabel productLabel = new TransparentLabel();
						productLabel.Size = new Size(511, 37);
						productLabel.Location = new Point(875, top);
						productLabel.TextFontCategory = TextCategory.ListItem;
						productLabel.ForeColor = Color.White;
						// The on-screen name comes from the media text table through the product
						// key.
						productLabel.Text = MediaSupport.Instance.GetTextString(item.ProductKey);
						productLabel.Visible = true;
						Controls.Add(productLabel);
						productLabel.BringToFront();
						productIDs.Add(productLabel);

						top += 60;
					}
				}
				Update();
				if (progressInfo.PercentDone >= 100)
				{
					Done = true;
					// A clean finish hands control back at once; any failure leaves the user to
					// choose on this screen.
					if (progressInfo.Failed == 0)
					{
						ReallyDone = true;
						// Hand it back to the controller.
						MyController.OnProgress -= MyController_OnProgress;
						MyController.LeavingForm();
						HandleAction();
					}
					else
					{
						// The two choices and their explanation appear only once copying has
						// finished with failures.
						explainLabel.Visible = removeImagesButton.Visible = removeProductsButton.Visible = true;
						KioskIdleTimeout.Enabled = true;
					}
				}
			}
			else
			{
				// An event that arrives after a clean finish is dropped, and it clears ReallyDone
				// so the next event is handled again.
				ReallyDone = false;
			}
		}

		public void KioskViewReActivated() { }

		public void KioskViewSuspended() { }

		/// <summary>
		/// The navigation panel hides Previous and Start Over on this screen, leaving the form's
		/// own three buttons as its exits.
		/// </summary>
		bool IKioskNavigationPanelSettings.PreviousVisible
		{
			get { return false; }
		}

		bool IKioskNavigationPanelSettings.StartOverVisible
		{
			get { return false; }
		}

		/// <summary>
		/// Drops the incomplete products, releases the controller and moves forward.
		/// </summary>
		private void removeProductsButton_Click(object sender, EventArgs e)
		{
			MyController.RemoveIncompleteProducts();
			MyController.LeavingForm();
			MyController.OnProgress -= MyController_OnProgress;
			HandleAction();
		}

		/// <summary>
		/// Drops the images that failed to copy, releases the controller and moves forward.
		/// </summary>
		private void removeImagesButton_Click(object sender, EventArgs e)
		{
			MyController.RemoveMissingImages();
			MyController.LeavingForm();
			MyController.OnProgress -= MyController_OnProgress;
			HandleAction();
		}

		/// <summary>
		/// Aborts copying and, unlike the other two buttons, navigates back rather than forward.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			MyController.DoCancel();
			MyController.LeavingForm();
			MyController.OnProgress -= MyController_OnProgress;
			HandlePrevious();
		}

		/// <summary>
		/// Done is set once an update reaches 100 percent; ReallyDone is set only when that update
		/// had no failures and the form has handed off.
		/// </summary>
		protected bool Done;
		protected bool ReallyDone;
		#endregion Controller methods...

		#region Member data...
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ProgressBar ProgressBar;
		private TransparentLabel ProgressText;
		private TransparentLabel totalImages;
		private TransparentLabel imagesCopied;
		private TransparentLabel imagesFailed;
		private TransparentLabel totalImagesLabel;
		private TransparentLabel imagesCopiedLabel;
		private TransparentLabel imagesFailedLabel;
		private ImageButtonWithLabel cancelButton;
		private TransparentLabel incompleteProductsLabel;
		private ImageButtonWithLabel removeProductsButton;
		private ImageButtonWithLabel removeImagesButton;
		// Tracking failures
		private int mNumFailed;
		/// <summary>
		/// Name labels and quantity labels for the incomplete products, kept index for index; both
		/// stay null until the first rebuild.
		/// </summary>
		private List<TransparentLabel> productIDs;
		private List<TransparentLabel> quantities;
		private TransparentLabel explainLabel;
		private readonly LoggingHelper _logger;

		#endregion Member data...


	}
}
