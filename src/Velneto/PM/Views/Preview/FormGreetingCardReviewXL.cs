/*
 * Shows a kiosk review screen for a greeting card, with a 3D card preview and a face selector
 * strip hosted as WPF elements in two ElementHost controls, plus quantity controls and order
 * totals. The controller drives it through three events: CardFaceReady delivers rendered face
 * bitmaps, RefreshFields pushes quantity and totals, and MaximumQuantityExceeded asks for a
 * warning dialog. Button clicks go back to the controller or change the viewed side. Each
 * activation runs OneTimeSetup first, which picks a folded or flat previewer from the controller's
 * CardFaces count. ChangeToNewViewState keeps the selector, the previewer and the arrow buttons in
 * step. DisposeElementHostControls tears the hosted elements down and re-arms the setup flag, so
 * the next activation builds them again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Interop;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Acts as one kiosk view: the interfaces supply the action button settings and the activation
	/// and removal callbacks that bracket each visit to the screen.
	/// </summary>
	public class FormGreetingCardReviewXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
	{
        private System.ComponentModel.IContainer components;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
        private Velneto.RetailPlatform.Gui.WinForm.TextField quantityField;

        private System.Windows.Forms.Integration.ElementHost elementHost;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextViewBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton prevViewBtn;
        private BorderPanel borderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel changeViewLbl;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel customQuantityButton;
        protected System.Windows.Forms.PictureBox panelLine1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxBorderLessCardBackground;

        /// <summary>
        /// These four stay null until OneTimeSetup runs, and DisposeElementHostControls sets them
        /// back to null; only one previewer and selector pair is hosted at a time, chosen by
        /// CardFaces.
        /// </summary>
        private FlatCardPreviewer3D flat_previewer;
        private FlatCardFaceSelector flat_selector;
        private FoldedCardPreviewer3D folded_previewer;
        private CardFaceSelector folded_selector;

		/// <summary>
		/// Tears down the hosted WPF elements and controller subscriptions first, then unhooks the
		/// designer click handlers, before the container and base class dispose the controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                DisposeElementHostControls();

                this.customQuantityButton.Click			-= new System.EventHandler(customQuantityButton_Click);

                this.quantityUpBtn.Click				-= new System.EventHandler(this.quantityUpBtn_Click);
                this.quantityDownBtn.Click				-= new System.EventHandler(this.quantityDownBtn_Click);
                this.nextViewBtn.Click					-= new System.EventHandler(this.nextViewBtn_Click);
                this.prevViewBtn.Click					-= new System.EventHandler(this.prevViewBtn_Click);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        /// <summary>
        /// Lays out a 1920x1080 client area. Each SetChildIndex(x, 0) moves x to the front, so
        /// after the sequence panelLine1 is frontmost and imageBoxBorderLessCardBackground, moved
        /// first, ends up behind every other control.
        /// </summary>
        private void InitializeComponent()
        {
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.productLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.quantityField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.nextViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.prevViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.changeViewLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            this.imageBoxBorderLessCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.SuspendLayout();
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1677, 360);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 117;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((byte)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // productLabel
            // 
            this.productLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
            this.productLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.productLabel.ForeColor = System.Drawing.Color.White;
            this.productLabel.IdentifierForControl = null;
            this.productLabel.Location = new System.Drawing.Point(1752, 388);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(138, 69);
            this.productLabel.StaticContentControl = true;
            this.productLabel.TabIndex = 120;
            this.productLabel.Text = "quantityLabel";
            this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.productLabel.TextAlignLocked = false;
            this.productLabel.TextColorKey = "Dialog.ButtonText";
            this.productLabel.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            this.productLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.productLabel.TextMargin = 0;
            this.productLabel.TextOpacity = ((byte)(255));
            this.productLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productLabel.TextUseParentText = true;
            this.productLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1677, 440);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 118;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((byte)(255));
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 121;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // quantityField
            // 
            this.quantityField.CaretBackgroundColor = System.Drawing.Color.White;
            this.quantityField.CaretColor = System.Drawing.Color.Black;
            this.quantityField.CaretHeight = 20;
            this.quantityField.CaretPosition = 0;
            this.quantityField.CaretWidth = 2;
            this.quantityField.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityField.ForeColor = System.Drawing.Color.White;
            this.quantityField.Location = new System.Drawing.Point(1679, 412);
            this.quantityField.Name = "quantityField";
            this.quantityField.Size = new System.Drawing.Size(53, 26);
            this.quantityField.SpaceWidth = 6;
            this.quantityField.TabIndex = 124;
            this.quantityField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityField.TextAlignLocked = false;
            this.quantityField.TextColorKey = "Common.Color.Blue";
            this.quantityField.TextDatabaseKey = null;
            this.quantityField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.quantityField.TextMargin = 5;
            this.quantityField.TextOpacity = ((byte)(255));
            this.quantityField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityField.TextUseParentText = true;
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.Location = new System.Drawing.Point(388, 142);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(707, 707);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = (System.Windows.UIElement)null;
            // 
            // nextViewBtn
            // 
            this.nextViewBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextViewBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.nextViewBtn.Hilighted = false;
            this.nextViewBtn.IdentifierForControl = null;
            this.nextViewBtn.Location = new System.Drawing.Point(1112, 454);
            this.nextViewBtn.Name = "nextViewBtn";
            this.nextViewBtn.SecureLogging = false;
            this.nextViewBtn.Size = new System.Drawing.Size(44, 44);
            this.nextViewBtn.StaticContentControl = true;
            this.nextViewBtn.TabIndex = 126;
            this.nextViewBtn.Text = null;
            this.nextViewBtn.TextAlignLocked = false;
            this.nextViewBtn.TextColorKey = null;
            this.nextViewBtn.TextDatabaseKey = null;
            this.nextViewBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.nextViewBtn.TextMargin = 0;
            this.nextViewBtn.TextOpacity = ((byte)(255));
            this.nextViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextViewBtn.TextUseParentText = false;
            this.nextViewBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextViewBtn.Click += new System.EventHandler(this.nextViewBtn_Click);
            // 
            // prevViewBtn
            // 
            this.prevViewBtn.DatabaseKey = "Common.LongArrowPrev";
            this.prevViewBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.prevViewBtn.Hilighted = false;
            this.prevViewBtn.IdentifierForControl = null;
            this.prevViewBtn.Location = new System.Drawing.Point(321, 454);
            this.prevViewBtn.Name = "prevViewBtn";
            this.prevViewBtn.SecureLogging = false;
            this.prevViewBtn.Size = new System.Drawing.Size(44, 44);
            this.prevViewBtn.StaticContentControl = true;
            this.prevViewBtn.TabIndex = 127;
            this.prevViewBtn.Text = null;
            this.prevViewBtn.TextAlignLocked = false;
            this.prevViewBtn.TextColorKey = null;
            this.prevViewBtn.TextDatabaseKey = null;
            this.prevViewBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Computed;
            this.prevViewBtn.TextMargin = 0;
            this.prevViewBtn.TextOpacity = ((byte)(255));
            this.prevViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.prevViewBtn.TextUseParentText = false;
            this.prevViewBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.prevViewBtn.Click += new System.EventHandler(this.prevViewBtn_Click);
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "FormFileInputDeviceInstructionsXL.AnimationBckgnd";
            this.borderPanel.Location = new System.Drawing.Point(388, 163);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(707, 686);
            this.borderPanel.TabIndex = 128;
            this.borderPanel.Visible = false;
            // 
            // changeViewLbl
            // 
            this.changeViewLbl.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.changeViewLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.changeViewLbl.ForeColor = System.Drawing.Color.White;
            this.changeViewLbl.IdentifierForControl = null;
            this.changeViewLbl.Location = new System.Drawing.Point(554, 895);
            this.changeViewLbl.Name = "changeViewLbl";
            this.changeViewLbl.Size = new System.Drawing.Size(297, 25);
            this.changeViewLbl.StaticContentControl = true;
            this.changeViewLbl.TabIndex = 132;
            this.changeViewLbl.Text = "transparentLabel1";
            this.changeViewLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.changeViewLbl.TextAlignLocked = false;
            this.changeViewLbl.TextColorKey = "Dialog.ButtonText";
            this.changeViewLbl.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.changeViewLbl.TextMargin = 0;
            this.changeViewLbl.TextOpacity = ((byte)(255));
            this.changeViewLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeViewLbl.TextUseParentText = true;
            this.changeViewLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(554, 927);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(297, 100);
            this.elementHost1.TabIndex = 134;
            this.elementHost1.Text = "elementHostBtns";
            this.elementHost1.Child = (System.Windows.UIElement)null;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.customQuantityButton.Checked = false;
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(1611, 527);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.SecureLogging = false;
            this.customQuantityButton.Size = new System.Drawing.Size(191, 153);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 135;
            this.customQuantityButton.Text = "customQuantityButton";
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = "Dialog.ButtonText";
            this.customQuantityButton.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.customQuantityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = ((byte)(255));
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = true;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.UseVisualStyleBackColor = true;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine1.Location = new System.Drawing.Point(1489, 770);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 136;
            this.panelLine1.TabStop = false;
            // 
            // imageBoxBorderLessCardBackground
            // 
            this.imageBoxBorderLessCardBackground.DatabaseKey = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxBorderLessCardBackground.IdentifierForControl = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxBorderLessCardBackground.Location = new System.Drawing.Point(263, 118);
            this.imageBoxBorderLessCardBackground.Name = "imageBoxBorderLessCardBackground";
            this.imageBoxBorderLessCardBackground.Size = new System.Drawing.Size(950, 950);
            this.imageBoxBorderLessCardBackground.StaticContentControl = false;
            this.imageBoxBorderLessCardBackground.TabIndex = 140;
            // 
            // FormGreetingCardReviewXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.changeViewLbl);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.prevViewBtn);
            this.Controls.Add(this.nextViewBtn);
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.quantityField);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.imageBoxBorderLessCardBackground);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormGreetingCardReviewXL";
            this.Text = "FormGreetingCardReviewXL";
            this.Controls.SetChildIndex(this.imageBoxBorderLessCardBackground, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.productLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityField, 0);
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.nextViewBtn, 0);
            this.Controls.SetChildIndex(this.prevViewBtn, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.changeViewLbl, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// True means the previewers and selectors must be built on the next activation;
        /// OneTimeSetup clears it and DisposeElementHostControls sets it again.
        /// </summary>
        private bool _needsOneTimeSetup = true; 

		public FormGreetingCardReviewXL()
		{
			InitializeComponent();
		}

		public FormGreetingCardReviewXL(ViewSettings vs) : base(vs)
		{
			InitializeComponent();
		}

		/// <summary>
		/// The as cast yields null when the base Controller does not implement this interface.
		/// </summary>
		private FormGreetingCardReview.IController MyController
		{
			get
			{
				return Controller as FormGreetingCardReview.IController;
			}
		}

        /// <summary>
        /// With no Navigator the form counts as active; the controller event handlers check this so
        /// that events arriving while another view is shown are ignored.
        /// </summary>
        public bool IsActiveForm
        {
            get
            {
                if (Navigator == null)
                    return true;
                else
                    return base.IsActiveForm;
            }
        }

		#region IKioskActionSettings Members

		/// <summary>
		/// Returns fixed keys, so the kiosk action button always appears and reads as Done.
		/// </summary>
		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public string ActionTextKey
		{
			get { return "Navigate.Done"; }
		}

		public bool ActionVisible
		{
			get { return true; }
		}

		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// Setup must run before anything else here because the handlers and the code below use the
		/// previewers and selectors it creates. Handlers are attached before EnteringForm, so any
		/// events that call raises synchronously already reach this form.
		/// </summary>
		public void KioskViewActivated()
		{
            OneTimeSetup();

			MyController.RefreshFields			+= new EventHandler(HandleRefreshFields);
			MyController.CardFaceReady			+= new Action<int, Bitmap>(HandleCardFaceReady);
			MyController.MaximumQuantityExceeded += new Action<int, int>(HandleMaximumQuantityExceeded);

			MyController.EnteringForm();

            // When the border is computed, the borderless background image is hidden and both
            // hosts turn transparent. Otherwise the reverse applies. The arrows and label are
            // refreshed in both cases so they redraw over the changed background.
            if (this.MyController.ShouldComputeBorder())
            {
                this.imageBoxBorderLessCardBackground.Visible	= false;
                this.elementHost.BackColorTransparent			= true;
                this.elementHost1.BackColorTransparent			= true;

                this.nextViewBtn.Refresh();
                this.prevViewBtn.Refresh();
                this.changeViewLbl.Refresh();
            }
            else
            {
                this.imageBoxBorderLessCardBackground.Visible	= true;
                this.elementHost.BackColorTransparent			= false;
                this.elementHost1.BackColorTransparent			= false;

                this.nextViewBtn.Refresh();
                this.prevViewBtn.Refresh();
                this.changeViewLbl.Refresh();
            }

            // Clears the three face slots left from a previous visit. The new bitmaps arrive later
            // through HandleCardFaceReady.
            flat_previewer.Reset();
            folded_previewer.Reset();

            flat_previewer[0] = null;
            flat_previewer[1] = null;
            flat_previewer[2] = null;

            folded_previewer[0] = null;
            folded_previewer[1] = null;
            folded_previewer[2] = null;

            // Both arrows start disabled, and ChangeToNewViewState then re-enables them for the
            // Outside view. For example, a folded card at Outside ends with next enabled and prev
            // disabled.
            nextViewBtn.Enabled = false;
            prevViewBtn.Enabled = false;

            ChangeToNewViewState(CardView.Outside);
		}

		/// <summary>
		/// Can be raised off the UI thread, so it reposts itself with BeginInvoke and rechecks
		/// IsActiveForm when the queued call runs. A four-face card fills the folded previewer and
		/// mirrors that face into the selector. Otherwise only indices 0 and 1 are used and higher
		/// indices are dropped. Reassigning LookingAt to its own value re-applies the current view
		/// after the new face is set.
		/// </summary>
		void HandleCardFaceReady(int index, System.Drawing.Bitmap bitmap)
		{
			if (IsActiveForm)
			{
				if (InvokeRequired)
				{
					BeginInvoke(new Action<int, System.Drawing.Bitmap>(HandleCardFaceReady), index, bitmap);
				}
				else
				{
					if (MyController.CardFaces == 4)
					{
						folded_previewer.SetCardFaceBitmap(index, bitmap);

						folded_selector[index] = folded_previewer[index];

						folded_previewer.LookingAt = folded_previewer.LookingAt;
					}
					else
					{
						if (index < 2)
						{
							flat_previewer.SetCardFaceBitmap(index, bitmap);

							flat_selector.Reset();
							flat_selector[index] = flat_previewer[index];

							flat_previewer.LookingAt = flat_previewer.LookingAt;
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies the controller's quantity, button states and totals into the controls. The label
		/// key is singular only for exactly one card, so 1 gives "FormGreetingReview.Card" while 0
		/// or 2 give "FormGreetingReview.Cards".
		/// </summary>
		void HandleRefreshFields(object sender, EventArgs e)
		{
			if (IsActiveForm)
			{
				quantityField.Text					= MyController.CardsOrdered.ToString();

				quantityUpBtn.Enabled				= MyController.CanIncrementQuantity;
				quantityDownBtn.Enabled				= MyController.CanDecrementQuantity;

				productLabel.DatabaseKey			= (MyController.CardsOrdered == 1) ? "FormGreetingReview.Card" : "FormGreetingReview.Cards";

				orderFields.OrderTotalVisible		= MyController.ShowOrderTotal;
				orderFields.OrderTotal				= MyController.OrderTotal;

				orderFields.PrintsOrderedVisible	= MyController.ShowPrintsOrdered;
				orderFields.PrintsOrdered			= MyController.PrintsOrdered.ToString();
			}
		}

		/// <summary>
		/// Shows a modal info dialog that presses button 0 by itself after 30 seconds. The text
		/// substitutes the limit first and the selected count second.
		/// </summary>
		void HandleMaximumQuantityExceeded(int selected, int limit)
		{
			if (IsActiveForm)
			{
				KioskMessageBoxXL messageBox		= new KioskMessageBoxXL();

				messageBox.ButtonDatabaseKeys		= "Dialog.Button.OK";
				messageBox.LabelDatabaseKeys		= "Common.OK";
				messageBox.AutoDismissButtonIndex	= 0;
				messageBox.AutoDismissSeconds		= 30;

				string message						= RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[2]{ limit.ToString(), selected.ToString() });
				messageBox.MessageText				= message;
				messageBox.Owner					= this;
				messageBox.BackgroundDatabaseKey	= "Dialog.Background.Info";
				messageBox.ShowDialog();
				messageBox.Dispose();
			}
		}

		#endregion

		#region UI Event Handlers

		private void quantityUpBtn_Click(object sender, System.EventArgs e)
		{
			MyController.IncrementQuantity();
		}

		private void quantityDownBtn_Click(object sender, System.EventArgs e)
		{
			MyController.DecrementQuantity();
		}

		/// <summary>
		/// An OK with empty input leaves qty at 0 and sends 0 to the controller. Input that does
		/// not parse as an Int32 returns with no change. For example, "12" sends 12, "" sends 0 and
		/// "abc" sends nothing.
		/// </summary>
		private void customQuantityButton_Click(object sender, System.EventArgs e)
		{
			Velneto.PM.Views.Keyboards.NumericKeyboardXL keyboard	= new Velneto.PM.Views.Keyboards.NumericKeyboardXL();

			keyboard.TitleDatabaseKey				= "Keyboard.EnterQuantityPrompt";
			keyboard.ShowDialog();

			if (keyboard.DialogResult == DialogResult.OK)
			{
				string strResult = keyboard.GetPlainText();

				Int32 qty = 0;
				if (!string.IsNullOrEmpty(strResult) && !Int32.TryParse(strResult, out qty))
					return;

				MyController.SetCardsOrdered(qty);
			}
		}

		/// <summary>
		/// A folded card cycles forward Outside, CenterInside, CenterInside_Opposite, then back to
		/// Outside. A flat card toggles between Outside and Inside.
		/// </summary>
		private void nextViewBtn_Click(object sender, System.EventArgs e)
		{
			if (MyController.CardFaces == 4)
			{
				if (folded_previewer.LookingAt == CardView.Outside)
				{
                    ChangeToNewViewState(CardView.CenterInside);
				}
				else if (folded_previewer.LookingAt == CardView.CenterInside)
				{
                    ChangeToNewViewState(CardView.CenterInside_Opposite);
				}
				else
				{
                    ChangeToNewViewState(CardView.Outside);
                }
			}
			else
			{
				if (flat_previewer.LookingAt == CardView.Outside)
				{
                    ChangeToNewViewState(CardView.Inside);
				}
				else
				{
                    ChangeToNewViewState(CardView.Outside);
                }
			}
        }

		/// <summary>
		/// Walks the folded cycle backwards, and any view other than the two named ones goes to
		/// CenterInside_Opposite. For a flat card this toggles exactly like the next button.
		/// </summary>
		private void prevViewBtn_Click(object sender, System.EventArgs e)
		{
			if (MyController.CardFaces == 4)
			{
				if (folded_previewer.LookingAt == CardView.CenterInside)
				{
                    ChangeToNewViewState(CardView.Outside);
				}
				else if (folded_previewer.LookingAt == CardView.CenterInside_Opposite)
				{
                    ChangeToNewViewState(CardView.CenterInside);
				}
				else
				{
                    ChangeToNewViewState(CardView.CenterInside_Opposite);
				}
			}
			else
			{
				if (flat_previewer.LookingAt == CardView.Outside)
				{
                    ChangeToNewViewState(CardView.Inside);
				}
				else
				{
                    ChangeToNewViewState(CardView.Outside);
				}
			}
		}

        /// <summary>
        /// InitializeProduct is called before ShowCustomQuantityButton, ShouldComputeBorder and
        /// CardFaces are read. Every later read in this method follows it.
        /// </summary>
        private void OneTimeSetup()
        {
            if (_needsOneTimeSetup)
            {
                flat_previewer = new FlatCardPreviewer3D();
                folded_previewer = new FoldedCardPreviewer3D();

                flat_selector = new FlatCardFaceSelector();
                flat_selector.LookingAt = CardView.Outside;

                folded_selector = new CardFaceSelector();
                folded_selector.LookingAt = CardView.Outside;

                // Hook the selector events
                flat_selector.LookingAtChanged += new FlatCardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);
                folded_selector.LookingAtChanged += new CardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);

                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false; 

                MyController.InitializeProduct();

                customQuantityButton.Visible = MyController.ShowCustomQuantityButton;

                // The border setting is passed only to the flat previewer and selector.
                bool bComputeBorder = MyController.ShouldComputeBorder();
                flat_previewer.ComputeBorder = bComputeBorder;
                flat_selector.ComputeBorder = bComputeBorder;

                // Four faces host the folded pair. Two faces host the flat pair with navigation
                // shown. Any other count hosts the flat pair but hides the arrows, the label and
                // the selector host, leaving a single flat preview.
                if (MyController.CardFaces == 4)
                {
                    // Each host gets a background image from GuiUtils before its child is
                    // assigned. DisposeElementHostControls later disposes these images.
                    Image backgroundImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = backgroundImage;
                    elementHost.Child = (System.Windows.UIElement)folded_previewer;

                    backgroundImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = backgroundImage;
                    elementHost1.Child = (System.Windows.UIElement)folded_selector;

                    nextViewBtn.Visible = true;
                    prevViewBtn.Visible = true;
                    changeViewLbl.Visible = true;
                    elementHost1.Visible = true;
                }
                else if (MyController.CardFaces == 2)
                {
                    SetupFlatPreviewerHeightAndWidth();

                    Image backgroundImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = backgroundImage;
                    elementHost.Child = (System.Windows.UIElement)flat_previewer;

                    backgroundImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = backgroundImage;
                    elementHost1.Child = (System.Windows.UIElement)flat_selector;

                    nextViewBtn.Visible = true;
                    prevViewBtn.Visible = true;
                    changeViewLbl.Visible = true;
                    elementHost1.Visible = true;
                }
                else
                {
                    SetupFlatPreviewerHeightAndWidth();

                    Image backgroundImage = GuiUtils.GetBackground(elementHost, true);
                    elementHost.BackgroundImage = backgroundImage;
                    elementHost.Child = (System.Windows.UIElement)flat_previewer;

                    backgroundImage = GuiUtils.GetBackground(elementHost1, true);
                    elementHost1.BackgroundImage = backgroundImage;
                    elementHost1.Child = (System.Windows.UIElement)flat_selector;

                    nextViewBtn.Visible = false;
                    prevViewBtn.Visible = false;
                    changeViewLbl.Visible = false;
                    elementHost1.Visible = false;
                }
            }
            _needsOneTimeSetup = false; 
        }

        /// <summary>
        /// For a landscape product, a height larger than the width is swapped. For example, height
        /// 7 and width 5 become height 5 and width 7. The previewer and selector always receive the
        /// same pair.
        /// </summary>
        private void SetupFlatPreviewerHeightAndWidth()
        {
            double productHeight = MyController.GetProductHeight();
            double productWidth = MyController.GetProductWidth();

            if (MyController.IsLandscape && (productHeight > productWidth))
            {
                double temp = productHeight;
                productHeight = productWidth;
                productWidth = temp;
            }

            flat_previewer.ProductHeight = productHeight;
            flat_previewer.ProductWidth = productWidth;

            flat_selector.ProductHeight = productHeight;
            flat_selector.ProductWidth = productWidth;
        }

        /// <summary>
        /// Taps on the selector go through the same path as the arrow buttons, so the previewer and
        /// the arrows follow the selector.
        /// </summary>
        private void selector_LookingAtChanged(CardView newView)
        {
            ChangeToNewViewState(newView);
        }

		/// <summary>
		/// Each property is assigned only when it differs, so a re-entrant call with the same view,
		/// such as one arriving back through selector_LookingAtChanged, makes no further
		/// assignments. Flat cards ignore CenterInside. For a flat card at Inside, next is disabled
		/// and prev is enabled.
		/// </summary>
		void ChangeToNewViewState(CardView newState)
		{
			if (MyController.CardFaces == 4)
			{
				if (folded_selector.LookingAt != newState)
				{
					folded_selector.LookingAt = newState;
				}

				if (folded_previewer.LookingAt != newState)
				{
					folded_previewer.LookingAt = newState;
				}

				nextViewBtn.Enabled = !(folded_previewer.LookingAt == CardView.CenterInside_Opposite);
				prevViewBtn.Enabled = !(folded_previewer.LookingAt == CardView.Outside);
			}
			else if (newState != CardView.CenterInside)
			{
				if (flat_selector.LookingAt != newState)
				{
					flat_selector.LookingAt = newState;
				}

				if (flat_previewer.LookingAt != newState)
				{
					flat_previewer.LookingAt = newState;
				}

				nextViewBtn.Enabled = !(flat_previewer.LookingAt == CardView.Inside);
				prevViewBtn.Enabled = !(flat_previewer.LookingAt == CardView.Outside);
			}
		}

		#endregion

        /// <summary>
        /// Runs from Dispose, KioskViewRemoved and HandlePrevious, so it can run more than once per
        /// form. Any exception in the teardown is swallowed, and the setup flag is set to true
        /// afterwards in every case.
        /// </summary>
        private void DisposeElementHostControls()
        {
            try
            {
                // Unhook our events
                flat_selector.LookingAtChanged			-= new FlatCardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);
                folded_selector.LookingAtChanged		-= new CardFaceSelector.LookingAtChangedHandler(selector_LookingAtChanged);

                MyController.RefreshFields				-= new EventHandler(HandleRefreshFields);
                MyController.CardFaceReady				-= new Action<int, Bitmap>(HandleCardFaceReady);
                MyController.MaximumQuantityExceeded	-= new Action<int, int>(HandleMaximumQuantityExceeded);

                if (flat_selector != null)
                {
                    // Clears the face slots before dropping each selector reference: two slots for
                    // the flat selector and three for the folded one.
                    flat_selector[0]				= null;
                    flat_selector[1]				= null;
                    flat_selector					= null;
                }

                if (folded_selector != null)
                {
                    folded_selector[0]				= null;
                    folded_selector[1]				= null;
                    folded_selector[2]				= null;
                    folded_selector					= null;
                }

                if (flat_previewer != null)
                {
                    flat_previewer.Reset();
                    flat_previewer					= null;
                }

                if (folded_previewer != null)
                {
                    folded_previewer.Reset();
                    folded_previewer				= null;
                }

                if (elementHost != null)
                {
                    // Disposes and detaches the background images assigned in OneTimeSetup, then
                    // removes the hosted WPF child.
                    if (elementHost.BackgroundImage != null)
                    {
                        elementHost.BackgroundImage.Dispose();
                        elementHost.BackgroundImage	= null;
                    }
                    elementHost.Child				= null;
                }

                if (elementHost1 != null)
                {
                    if (elementHost1.BackgroundImage != null)
                    {
                        elementHost1.BackgroundImage.Dispose();
                        elementHost1.BackgroundImage	= null;
                    }
                    elementHost1.Child				= null;
                }
            }
            catch (System.Exception)
            {
            }
            _needsOneTimeSetup = true; 
        }
		/// <summary>
		/// Teardown runs before LeavingForm, so the controller is told about the exit only after
		/// this form has released its hosted elements and subscriptions.
		/// </summary>
		public void KioskViewRemoved()
		{
            DisposeElementHostControls();

            MyController.RefreshFields				-= new EventHandler(HandleRefreshFields);
            MyController.CardFaceReady				-= new Action<int, Bitmap>(HandleCardFaceReady);
            MyController.MaximumQuantityExceeded	-= new Action<int, int>(HandleMaximumQuantityExceeded);

			MyController.LeavingForm();
		}

		/// <summary>
		/// Releases the hosted elements and sends -1 to SetCardsOrdered before the base class
		/// handles the back navigation.
		/// </summary>
		public override void HandlePrevious()
		{
            DisposeElementHostControls();

			MyController.SetCardsOrdered(-1);

			base.HandlePrevious();
		}

		/// <summary>
		/// The controller's HandleImmediacy runs before the base class performs the action.
		/// </summary>
		public override void HandleAction()
		{
			MyController.HandleImmediacy();

			base.HandleAction();
		}
	}
}
