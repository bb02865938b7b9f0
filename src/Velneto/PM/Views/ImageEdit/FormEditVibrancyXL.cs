/*
 * Shows a photo-editing step with the original preview beside an edited preview, plus up and down
 * buttons that change a correction level held by the controller. Activating the view resets the
 * local flags, renders the original preview, calls BeginEditing, syncs the buttons, then renders
 * the edited preview. Each button click changes the controller's Correction or calls Reset, then
 * re-renders the edited viewer through SetViewerImage. The _rendering flag is shared by all the
 * handlers and ignores clicks while a preview is being built. The Done action calls
 * EndEditing(true) before handing off to the base form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditVibrancyXL : KioskEditFormBaseXL, IKioskActionSettings,IKioskViewTransition
	{
		private System.ComponentModel.IContainer components;

		////////////////////////////////////////////
		//////////////	ACCESSORS	///////////////
		////////////////////////////////////////////
		private FormEditVibrancy.IController MyController
		{
			// With no controller attached and DebugMode set, a DummyController is created once and
			// reused; otherwise the attached controller is cast to the vibrancy interface.
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new  Microsoft.ApplicationBlocks.UIProcess.DummyController(null);
					return _dummy as FormEditVibrancy.IController;
				}
				else
					return Controller as FormEditVibrancy.IController;
			}
		}

		#region IKioskActionSettings Members

		public System.Boolean ActionVisible
		{
			get
			{
				return true;
			}
		}

		public System.String ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public System.String ActionTextKey
		{
			get
			{
				return "Common.Done";
			}
		}
       
        /// <summary>
        /// The controller ends editing with true before the base action runs.
        /// </summary>
        public override void HandleAction()
        {
			MyController.EndEditing(true);
            base.HandleAction();
        }
	
		#endregion


		#region IKioskViewTransition Members

		/// <summary>
		/// The original viewer is filled before BeginEditing and the edited viewer after it, so the
		/// two previews are taken on either side of that call.
		/// </summary>
		public void KioskViewActivated()
		{
			_rendering = false;
			_changesMade = false;

			SetViewerImage(beforeViewer);

			MyController.BeginEditing();
			SetupButtons();
			SetViewerImage(afterViewer);
			
		}
		#endregion



		



		private Velneto.RetailPlatform.Gui.WinForm.ImageButton moreCorrection;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton lessCorrection;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel resetButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel vibrancyLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel beforeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel afterLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel correctionLabel;

		/// <summary>
		/// Media support singleton, taken when the form is constructed.
		/// </summary>
		private Velneto.RetailPlatform.Media.IMediaSupport _mm = RetailPlatform.Media.MediaSupport.Instance;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox originalBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox editedBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox valueBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer beforeViewer;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer afterViewer;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		DummyController _dummy = null;

		/// <summary>
		/// Set while SetViewerImage builds a preview; the click handlers return early while it is
		/// true.
		/// </summary>
		private bool _rendering = false;

		public FormEditVibrancyXL(ViewSettings viewSettings) : base(viewSettings) 
		{
			InitializeComponent();

			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditVibrancyXL");
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.moreCorrection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lessCorrection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.valueBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.vibrancyLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.correctionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// moreCorrection
			// 
			this.moreCorrection.DatabaseKey = "Common.SmallArrowUp";
			this.moreCorrection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Top;
			this.moreCorrection.Hilighted = false;
			this.moreCorrection.IdentifierForControl = null;
			this.moreCorrection.Location = new System.Drawing.Point(944, 823);
			this.moreCorrection.Name = "moreCorrection";
			this.moreCorrection.SecureLogging = false;
			this.moreCorrection.Size = new System.Drawing.Size(55, 46);
			this.moreCorrection.StaticContentControl = true;
			this.moreCorrection.TabIndex = 5;
			this.moreCorrection.Text = null;
			this.moreCorrection.TextAlignLocked = false;
			this.moreCorrection.TextColorKey = null;
			this.moreCorrection.TextDatabaseKey = null;
			this.moreCorrection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Top;
			this.moreCorrection.TextMargin = 0;
			this.moreCorrection.TextOpacity = ((System.Byte)(255));
			this.moreCorrection.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreCorrection.TextUseParentText = false;
			this.moreCorrection.Trimming = System.Drawing.StringTrimming.Word;
			this.moreCorrection.Click += new System.EventHandler(this.moreCorrection_Click);
			// 
			// lessCorrection
			// 
			this.lessCorrection.DatabaseKey = "Common.SmallArrowDown";
			this.lessCorrection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Top;
			this.lessCorrection.Hilighted = false;
			this.lessCorrection.IdentifierForControl = null;
			this.lessCorrection.Location = new System.Drawing.Point(944, 897);
			this.lessCorrection.Name = "lessCorrection";
			this.lessCorrection.SecureLogging = false;
			this.lessCorrection.Size = new System.Drawing.Size(55, 46);
			this.lessCorrection.StaticContentControl = true;
			this.lessCorrection.TabIndex = 6;
			this.lessCorrection.Text = null;
			this.lessCorrection.TextAlignLocked = false;
			this.lessCorrection.TextColorKey = null;
			this.lessCorrection.TextDatabaseKey = null;
			this.lessCorrection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Top;
			this.lessCorrection.TextMargin = 0;
			this.lessCorrection.TextOpacity = ((System.Byte)(255));
			this.lessCorrection.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lessCorrection.TextUseParentText = false;
			this.lessCorrection.Trimming = System.Drawing.StringTrimming.Word;
			this.lessCorrection.Click += new System.EventHandler(this.lessCorrection_Click);
			// 
			// resetButton
			// 
			this.resetButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.resetButton.Checked = false;
			this.resetButton.DatabaseKey = "Edit.Reset";
			this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.resetButton.Hilighted = false;
			this.resetButton.IdentifierForControl = null;
			this.resetButton.Location = new System.Drawing.Point(1125, 832);
			this.resetButton.Name = "resetButton";
			this.resetButton.SecureLogging = false;
			this.resetButton.Size = new System.Drawing.Size(191, 173);
			this.resetButton.StaticContentControl = true;
			this.resetButton.TabIndex = 7;
			this.resetButton.Tag = "";
			this.resetButton.Text = "reseT";
			this.resetButton.TextAlignLocked = false;
			this.resetButton.TextColorKey = "Dialog.ButtonText";
			this.resetButton.TextDatabaseKey = "Edit.Reset";
			this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.resetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.resetButton.TextMargin = 0;
			this.resetButton.TextOpacity = ((System.Byte)(255));
			this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.resetButton.TextUseParentText = false;
			this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
			this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
			// 
			// valueBackground
			// 
			this.valueBackground.DatabaseKey = "Common.QuantityBackground";
			this.valueBackground.IdentifierForControl = "Common.QuantityBackground";
			this.valueBackground.Location = new System.Drawing.Point(944, 869);
			this.valueBackground.Name = "valueBackground";
			this.valueBackground.Size = new System.Drawing.Size(53, 26);
			this.valueBackground.StaticContentControl = false;
			this.valueBackground.TabIndex = 11;
			this.valueBackground.TabStop = false;
			// 
			// vibrancyLabel
			// 
			this.vibrancyLabel.DatabaseKey = "Edit.RestoreLevel";
			this.vibrancyLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.vibrancyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.vibrancyLabel.ForeColor = System.Drawing.Color.White;
			this.vibrancyLabel.IdentifierForControl = null;
			this.vibrancyLabel.Location = new System.Drawing.Point(876, 955);
			this.vibrancyLabel.Name = "vibrancyLabel";
			this.vibrancyLabel.Size = new System.Drawing.Size(191, 62);
			this.vibrancyLabel.StaticContentControl = true;
			this.vibrancyLabel.TabIndex = 12;
			this.vibrancyLabel.Text = "Restore Color";
			this.vibrancyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.vibrancyLabel.TextAlignLocked = false;
			this.vibrancyLabel.TextColorKey = "Dialog.ButtonText";
			this.vibrancyLabel.TextDatabaseKey = "Edit.RestoreLevel";
			this.vibrancyLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.vibrancyLabel.TextMargin = 0;
			this.vibrancyLabel.TextOpacity = ((System.Byte)(255));
			this.vibrancyLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.vibrancyLabel.TextUseParentText = true;
			this.vibrancyLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// beforeLabel
			// 
			this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
			this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
			this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationTextTitle;
			this.beforeLabel.ForeColor = System.Drawing.Color.White;
			this.beforeLabel.IdentifierForControl = null;
			this.beforeLabel.Location = new System.Drawing.Point(115, 767);
			this.beforeLabel.Name = "beforeLabel";
			this.beforeLabel.Size = new System.Drawing.Size(477, 42);
			this.beforeLabel.StaticContentControl = true;
			this.beforeLabel.TabIndex = 13;
			this.beforeLabel.Text = "Original Picture";
			this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.beforeLabel.TextAlignLocked = false;
			this.beforeLabel.TextColorKey = null;
			this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
			this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationTextTitle;
			this.beforeLabel.TextMargin = 0;
			this.beforeLabel.TextOpacity = ((System.Byte)(255));
			this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.beforeLabel.TextUseParentText = true;
			this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// afterLabel
			// 
			this.afterLabel.DatabaseKey = "Edit.EditedPicture";
			this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
			this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AttractMessageTextTitle;
			this.afterLabel.ForeColor = System.Drawing.Color.White;
			this.afterLabel.IdentifierForControl = null;
			this.afterLabel.Location = new System.Drawing.Point(811, 767);
			this.afterLabel.Name = "afterLabel";
			this.afterLabel.Size = new System.Drawing.Size(477, 42);
			this.afterLabel.StaticContentControl = true;
			this.afterLabel.TabIndex = 14;
			this.afterLabel.Text = "Edited Picture";
			this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.afterLabel.TextAlignLocked = false;
			this.afterLabel.TextColorKey = null;
			this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
			this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AttractMessageTextTitle;
			this.afterLabel.TextMargin = 0;
			this.afterLabel.TextOpacity = ((System.Byte)(255));
			this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.afterLabel.TextUseParentText = true;
			this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// correctionLabel
			// 
			this.correctionLabel.DatabaseKey = null;
			this.correctionLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.correctionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Bottom;
			this.correctionLabel.ForeColor = System.Drawing.Color.White;
			this.correctionLabel.IdentifierForControl = null;
			this.correctionLabel.Location = new System.Drawing.Point(945, 869);
			this.correctionLabel.Name = "correctionLabel";
			this.correctionLabel.Size = new System.Drawing.Size(53, 26);
			this.correctionLabel.StaticContentControl = true;
			this.correctionLabel.TabIndex = 15;
			this.correctionLabel.Text = "0";
			this.correctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.correctionLabel.TextAlignLocked = false;
			this.correctionLabel.TextColorKey = "Common.Color.Blue";
			this.correctionLabel.TextDatabaseKey = null;
			this.correctionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Bottom;
			this.correctionLabel.TextMargin = 0;
			this.correctionLabel.TextOpacity = ((System.Byte)(255));
			this.correctionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.correctionLabel.TextUseParentText = true;
			this.correctionLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// beforeViewer
			// 
			this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));  
			this.beforeViewer.ForeColor = System.Drawing.Color.White;
			this.beforeViewer.Location = new System.Drawing.Point(89, 122);
			this.beforeViewer.Name = "beforeViewer";
			this.beforeViewer.Size = new System.Drawing.Size(606, 606);
			this.beforeViewer.TabIndex = 26;
			// 
			// afterViewer
			// 
			this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));  
			this.afterViewer.ForeColor = System.Drawing.Color.White;
			this.afterViewer.Location = new System.Drawing.Point(786, 122);
			this.afterViewer.Name = "afterViewer";
			this.afterViewer.Size = new System.Drawing.Size(606, 606);
			this.afterViewer.TabIndex = 27;
			// 
			// originalBackground
			// 
			this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
			this.originalBackground.IdentifierForControl = "Edit.OriginalBackground";
			this.originalBackground.Location = new System.Drawing.Point(58, 110);
			this.originalBackground.Name = "originalBackground";
			this.originalBackground.Size = new System.Drawing.Size(668, 949);
			this.originalBackground.StaticContentControl = false;
			this.originalBackground.TabIndex = 30;
			// 
			// editedBackground
			// 
			this.editedBackground.DatabaseKey = "Edit.EditedBackground";
			this.editedBackground.IdentifierForControl = "Edit.EditedBackground";
			this.editedBackground.Location = new System.Drawing.Point(754, 110);
			this.editedBackground.Name = "editedBackground";
			this.editedBackground.Size = new System.Drawing.Size(668, 949);
			this.editedBackground.StaticContentControl = false;
			this.editedBackground.TabIndex = 31;

			// 
			// blueReflection2
			// 
			this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
			this.blueReflection2.IdentifierForControl = "Common.SmallBlueReflection";
			this.blueReflection2.Location = new System.Drawing.Point(1780,577);
			this.blueReflection2.Name = "blueReflection2";
			this.blueReflection2.Size = new System.Drawing.Size(67,29);
			this.blueReflection2.StaticContentControl = false;
			this.blueReflection2.TabIndex = 39;

			this.MessageText = "";
			this.MessageTextKey = "FormEditVibrancy.Message";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.correctionLabel);
			this.Controls.Add(this.afterLabel);
			this.Controls.Add(this.beforeLabel);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.moreCorrection);
			this.Controls.Add(this.lessCorrection);
			this.Controls.Add(this.valueBackground);
			this.Controls.Add(this.vibrancyLabel);
			this.Controls.Add(this.blueReflection2);
			this.Controls.Add(this.afterViewer);
			this.Controls.Add(this.editedBackground);
			this.Controls.Add(this.beforeViewer);
			this.Controls.Add(this.originalBackground);
			this.Name = "FormEditVibrancyXL";
			this.Controls.SetChildIndex(this.originalBackground, 0);
			this.Controls.SetChildIndex(this.beforeViewer, 0);
			this.Controls.SetChildIndex(this.editedBackground, 0);
			this.Controls.SetChildIndex(this.afterViewer, 0);
			this.Controls.SetChildIndex(this.blueReflection2, 0);
			this.Controls.SetChildIndex(this.vibrancyLabel, 0);
			this.Controls.SetChildIndex(this.valueBackground, 0);
			this.Controls.SetChildIndex(this.lessCorrection, 0);
			this.Controls.SetChildIndex(this.moreCorrection, 0);
			this.Controls.SetChildIndex(this.resetButton, 0);
			this.Controls.SetChildIndex(this.beforeLabel, 0);
			this.Controls.SetChildIndex(this.afterLabel, 0);
			this.Controls.SetChildIndex(this.correctionLabel, 0);
			this.ResumeLayout(false);
		}
		#endregion

		
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			HandleAction();
		}

		/// <summary>
		/// Example: with MaxCorrection 5 and Correction 4, the value becomes 5, this button is
		/// disabled, and 5 is stored, shown and rendered. A value that would pass the maximum is
		/// not stored, but the less button is still re-enabled and _changesMade is still set.
		/// </summary>
		private void moreCorrection_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			_changesMade = true;
			if (!lessCorrection.Enabled)
				lessCorrection.Enabled = true;

			int correction = MyController.Correction;

			correction++;

			if (correction == MyController.MaxCorrection)
				moreCorrection.Enabled = false;

			if (correction <= MyController.MaxCorrection) 
			{
				MyController.Correction = correction;
				correctionLabel.Text = correction.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
		
				SetViewerImage(afterViewer);
			}

			Cursor.Current = cursor;
		}

		/// <summary>
		/// Mirrors moreCorrection_Click toward MinCorrection: reaching the minimum disables this
		/// button, and a value below it is not stored.
		/// </summary>
		private void lessCorrection_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			_changesMade = true;

			if (!moreCorrection.Enabled)
				moreCorrection.Enabled = true;

			int correction = MyController.Correction;

			correction--;

			if (correction == MyController.MinCorrection)
				lessCorrection.Enabled = false;


			if (correction >= MyController.MinCorrection) 
			{
				MyController.Correction = correction;
				correctionLabel.Text = correction.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

				SetViewerImage(afterViewer);
			}

			Cursor.Current = cursor;
		}

		private void resetButton_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Reset returns to an unedited state, so leaving the step after a reset does not ask
			// for confirmation.
			_changesMade = false;

			MyController.Reset();
			
			// SetupButtons re-reads Correction after Reset so the label and both buttons match the
			// controller's restored value.
			SetupButtons();

			SetViewerImage(afterViewer);

			Cursor.Current = cursor;
		}

		private void SetViewerImage(ImaViewer viewer)
		{
			if (_rendering)
			{
				return;
			}

			try
			{
				
				_rendering = true;

				// The larger side of the viewer is used as the requested size, for example 606 for
				// the 606 x 606 viewers.
				int pixels = viewer.Width>viewer.Height ? viewer.Width : viewer.Height;
					
				Image tempImage = MyController.GetPreviewImage(pixels);	
				viewer.PreRenderedImageSource = tempImage;
				
				// The preview is disposed as soon as it is assigned, so the viewer's setter must
				// finish with the image during the assignment.
				if(tempImage != null)
				{
					tempImage.Dispose();
					tempImage = null;
				}
			}
			catch (System.Exception e)
			{
				_logger.LogErr("Exception occurred in FormEditVibrancyXL.SetViewerImage() : {0}.",e.Message);
			}
			// Cleared after the catch as well, so a failed render does not block later clicks.
			_rendering = false;
		}

		/// <summary>
		/// Shows the controller's Correction and disables whichever arrow sits at MinCorrection or
		/// MaxCorrection. When both limits are equal, both arrows are disabled.
		/// </summary>
		private void SetupButtons()
		{
			correctionLabel.Text = MyController.Correction.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

			if (MyController.Correction == MyController.MinCorrection)
				lessCorrection.Enabled = false;
			else 
				lessCorrection.Enabled = true;

			if (MyController.Correction == MyController.MaxCorrection)
				moreCorrection.Enabled = false;
			else 
				moreCorrection.Enabled = true;
		}


        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

		private void previousButton_Click(object sender, System.EventArgs e)
		{
			HandlePrevious();
		}

		private void startOverButton_Click(object sender, System.EventArgs e)
		{
			HandleStartOver();
		}
	}
}
