/*
 * Lets the user step a single integer correction level for the current picture up or down and see
 * the result beside the unedited original. All editing work goes through an IController:
 * activation renders the before viewer, calls BeginEditing, syncs the buttons and renders the
 * after viewer. The arrow buttons move Correction one step within MinCorrection and MaxCorrection
 * and re-render only the after viewer, Reset restores the controller's value, and Save commits
 * with EndEditing(true). The _rendering flag is shared by every handler so that no click acts
 * while a preview is being produced.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// FormEditVibrancy class.
	/// </summary>
	public class FormEditVibrancy : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
	{
		#region Private Members

		private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
		/// <summary>
		/// Holds designer components; Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton			moreCorrection;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton			lessCorrection;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton			resetButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel		vibrancyLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel		beforeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel		afterLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel		correctionLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton saveButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel saveLabel;

		private LoggingHelper _logger;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox originalBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox editedBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox navigationBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox originalPlatform;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox editedPlatform;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox valueBackground;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer beforeViewer;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer afterViewer;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel resetLabel;

		/// <summary>
		/// Created on first use by MyController and then reused, so debug runs keep one instance.
		/// </summary>
		private DummyController _dummy = null;
		/// <summary>
		/// True only while SetViewerImage is fetching a preview; the click handlers and
		/// SetViewerImage itself return at once while it is set.
		/// </summary>
		private bool _rendering = false;

		#endregion

		/// <summary>
		/// FormEditVibrancy constructor.
		/// </summary>
		/// <param name="viewSettings">The view settings (passed into the routing manager) for this view/form.</param>
		public FormEditVibrancy( ViewSettings viewSettings ) : base( viewSettings )
		{
			// Must run first so that the controls exist before anything else touches them.
			InitializeComponent();

			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditBritCont");
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.moreCorrection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lessCorrection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.resetLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.valueBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.vibrancyLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.correctionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.originalPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.editedPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// moreCorrection
			// 
			this.moreCorrection.DatabaseKey = "Common.SmallArrowUp";
			this.moreCorrection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.moreCorrection.Hilighted = false;
			this.moreCorrection.Location = new System.Drawing.Point(568, 592);
			this.moreCorrection.Name = "moreCorrection";
			this.moreCorrection.Size = new System.Drawing.Size(75, 43);
			this.moreCorrection.TabIndex = 5;
			this.moreCorrection.TextAlignLocked = false;
			this.moreCorrection.TextColorKey = null;
			this.moreCorrection.TextDatabaseKey = null;
			this.moreCorrection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.moreCorrection.TextMargin = 0;
			this.moreCorrection.TextOpacity = 255;
			this.moreCorrection.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreCorrection.TextUseParentText = false;
			this.moreCorrection.Trimming = System.Drawing.StringTrimming.Word;
			this.moreCorrection.Click += new System.EventHandler(this.moreCorrection_Click);
			// 
			// lessCorrection
			// 
			this.lessCorrection.DatabaseKey = "Common.SmallArrowDown";
			this.lessCorrection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.lessCorrection.Hilighted = false;
			this.lessCorrection.Location = new System.Drawing.Point(568, 664);
			this.lessCorrection.Name = "lessCorrection";
			this.lessCorrection.Size = new System.Drawing.Size(75, 43);
			this.lessCorrection.TabIndex = 6;
			this.lessCorrection.TextAlignLocked = false;
			this.lessCorrection.TextColorKey = null;
			this.lessCorrection.TextDatabaseKey = null;
			this.lessCorrection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.lessCorrection.TextMargin = 0;
			this.lessCorrection.TextOpacity = 255;
			this.lessCorrection.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lessCorrection.TextUseParentText = false;
			this.lessCorrection.Trimming = System.Drawing.StringTrimming.Word;
			this.lessCorrection.Click += new System.EventHandler(this.lessCorrection_Click);
			// 
			// resetButton
			// 
			this.resetButton.DatabaseKey = "Edit.Reset";
			this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.resetButton.Hilighted = false;
			this.resetButton.Location = new System.Drawing.Point(768, 608);
			this.resetButton.Name = "resetButton";
			this.resetButton.Size = new System.Drawing.Size(79, 79);
			this.resetButton.TabIndex = 7;
			this.resetButton.TextAlignLocked = false;
			this.resetButton.TextColorKey = null;
			this.resetButton.TextDatabaseKey = null;
			this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.resetButton.TextMargin = 0;
			this.resetButton.TextOpacity = 255;
			this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.resetButton.TextUseParentText = false;
			this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
			this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
			// 
			// resetLabel
			// 
			this.resetLabel.DatabaseKey = "Edit.Reset";
			this.resetLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.resetLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.resetLabel.ForeColor = System.Drawing.Color.White;
			this.resetLabel.Location = new System.Drawing.Point(760, 690);
			this.resetLabel.Name = "resetLabel";
			this.resetLabel.Size = new System.Drawing.Size(96, 48);
			this.resetLabel.TabIndex = 10;
			this.resetLabel.Text = "Reset";
			this.resetLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.resetLabel.TextAlignLocked = false;
			this.resetLabel.TextColorKey = null;
			this.resetLabel.TextDatabaseKey = "Edit.Reset";
			this.resetLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.resetLabel.TextMargin = 0;
			this.resetLabel.TextOpacity = 255;
			this.resetLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.resetLabel.TextUseParentText = true;
			this.resetLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// valueBackground
			// 
			this.valueBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
			this.valueBackground.Location = new System.Drawing.Point(574, 640);
			this.valueBackground.Name = "valueBackground";
			this.valueBackground.Size = new System.Drawing.Size(63, 22);
			this.valueBackground.TabIndex = 11;
			this.valueBackground.TabStop = false;
			// 
			// vibrancyLabel
			// 
			this.vibrancyLabel.DatabaseKey = "Edit.RestoreLevel";
			this.vibrancyLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.vibrancyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.vibrancyLabel.ForeColor = System.Drawing.Color.White;
			this.vibrancyLabel.Location = new System.Drawing.Point(544, 712);
			this.vibrancyLabel.Name = "vibrancyLabel";
			this.vibrancyLabel.Size = new System.Drawing.Size(128, 38);
			this.vibrancyLabel.TabIndex = 12;
			this.vibrancyLabel.Text = "Restore Color";
			this.vibrancyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.vibrancyLabel.TextAlignLocked = false;
			this.vibrancyLabel.TextColorKey = null;
			this.vibrancyLabel.TextDatabaseKey = "Edit.RestoreLevel";
			this.vibrancyLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.vibrancyLabel.TextMargin = 0;
			this.vibrancyLabel.TextOpacity = 255;
			this.vibrancyLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.vibrancyLabel.TextUseParentText = true;
			this.vibrancyLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// beforeLabel
			// 
			this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
			this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
			this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.beforeLabel.ForeColor = System.Drawing.Color.White;
			this.beforeLabel.Location = new System.Drawing.Point(48, 536);
			this.beforeLabel.Name = "beforeLabel";
			this.beforeLabel.Size = new System.Drawing.Size(360, 24);
			this.beforeLabel.TabIndex = 13;
			this.beforeLabel.Text = "Original Picture";
			this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.beforeLabel.TextAlignLocked = false;
			this.beforeLabel.TextColorKey = null;
			this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
			this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.beforeLabel.TextMargin = 0;
			this.beforeLabel.TextOpacity = 255;
			this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.beforeLabel.TextUseParentText = true;
			this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// afterLabel
			// 
			this.afterLabel.DatabaseKey = "Edit.EditedPicture";
			this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
			this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.afterLabel.ForeColor = System.Drawing.Color.White;
			this.afterLabel.Location = new System.Drawing.Point(480, 536);
			this.afterLabel.Name = "afterLabel";
			this.afterLabel.Size = new System.Drawing.Size(360, 24);
			this.afterLabel.TabIndex = 14;
			this.afterLabel.Text = "Edited Picture";
			this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.afterLabel.TextAlignLocked = false;
			this.afterLabel.TextColorKey = null;
			this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
			this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.afterLabel.TextMargin = 0;
			this.afterLabel.TextOpacity = 255;
			this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.afterLabel.TextUseParentText = true;
			this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// correctionLabel
			// 
			this.correctionLabel.DatabaseKey = null;
			this.correctionLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.correctionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.correctionLabel.ForeColor = System.Drawing.Color.White;
			this.correctionLabel.Location = new System.Drawing.Point(586, 640);
			this.correctionLabel.Name = "correctionLabel";
			this.correctionLabel.Size = new System.Drawing.Size(40, 24);
			this.correctionLabel.TabIndex = 15;
			this.correctionLabel.Text = "0";
			this.correctionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.correctionLabel.TextAlignLocked = false;
			this.correctionLabel.TextColorKey = null;
			this.correctionLabel.TextDatabaseKey = null;
			this.correctionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.correctionLabel.TextMargin = 0;
			this.correctionLabel.TextOpacity = 255;
			this.correctionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.correctionLabel.TextUseParentText = true;
			this.correctionLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// saveButton
			// 
			this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
			this.saveButton.DatabaseKey = "Navigate.Action.Done";
			this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.saveButton.Hilighted = false;
			this.saveButton.Location = new System.Drawing.Point(905, 83);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(104, 104);
			this.saveButton.TabIndex = 24;
			this.saveButton.TextAlignLocked = false;
			this.saveButton.TextColorKey = null;
			this.saveButton.TextDatabaseKey = null;
			this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.saveButton.TextMargin = 0;
			this.saveButton.TextOpacity = 255;
			this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.saveButton.TextUseParentText = false;
			this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// saveLabel
			// 
			this.saveLabel.DatabaseKey = "Common.Done";
			this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionButtonLabel;
			this.saveLabel.ForeColor = System.Drawing.Color.White;
			this.saveLabel.Location = new System.Drawing.Point(904, 190);
			this.saveLabel.Name = "saveLabel";
			this.saveLabel.Size = new System.Drawing.Size(106, 40);
			this.saveLabel.TabIndex = 25;
			this.saveLabel.Text = "Save";
			this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.saveLabel.TextAlignLocked = false;
			this.saveLabel.TextColorKey = null;
			this.saveLabel.TextDatabaseKey = "Common.Done";
			this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ActionButtonLabel;
			this.saveLabel.TextMargin = 0;
			this.saveLabel.TextOpacity = 255;
			this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.saveLabel.TextUseParentText = true;
			this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// beforeViewer
			// 
			this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.beforeViewer.ForeColor = System.Drawing.Color.White;
			this.beforeViewer.Location = new System.Drawing.Point(23, 92);
			this.beforeViewer.Name = "beforeViewer";
			this.beforeViewer.Text = "beforeViewer";
			this.beforeViewer.Size = new System.Drawing.Size(412, 412);
			this.beforeViewer.TabIndex = 26;
			// 
			// afterViewer
			// 
			this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.afterViewer.ForeColor = System.Drawing.Color.White;
			this.afterViewer.Location = new System.Drawing.Point(459, 92);
			this.afterViewer.Name = "afterViewer";
			this.afterViewer.Text = "afterViewer";
			this.afterViewer.Size = new System.Drawing.Size(412, 412);
			this.afterViewer.TabIndex = 27;
			// 
			// originalBackground
			// 
			this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
			this.originalBackground.Location = new System.Drawing.Point(9, 79);
			this.originalBackground.Name = "originalBackground";
			this.originalBackground.Size = new System.Drawing.Size(438, 440);
			this.originalBackground.TabIndex = 30;
			// 
			// editedBackground
			// 
			this.editedBackground.DatabaseKey = "Edit.EditedBackground";
			this.editedBackground.Location = new System.Drawing.Point(447, 79);
			this.editedBackground.Name = "editedBackground";
			this.editedBackground.Size = new System.Drawing.Size(438, 440);
			this.editedBackground.TabIndex = 31;
			// 
			// navigationBackground
			// 
			this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
			this.navigationBackground.Location = new System.Drawing.Point(887, 79);
			this.navigationBackground.Name = "navigationBackground";
			this.navigationBackground.Size = new System.Drawing.Size(137, 441);
			this.navigationBackground.TabIndex = 32;
			// 
			// yellowReflect
			// 
			this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
			this.yellowReflect.Location = new System.Drawing.Point(910, 182);
			this.yellowReflect.Name = "yellowReflect";
			this.yellowReflect.Size = new System.Drawing.Size(94, 29);
			this.yellowReflect.TabIndex = 33;
			// 
			// previousLabel
			// 
			this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
			this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.previousLabel.ForeColor = System.Drawing.Color.White;
			this.previousLabel.Location = new System.Drawing.Point(902, 320);
			this.previousLabel.Name = "previousLabel";
			this.previousLabel.Size = new System.Drawing.Size(112, 40);
			this.previousLabel.TabIndex = 35;
			this.previousLabel.Text = "Reset";
			this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.previousLabel.TextAlignLocked = false;
			this.previousLabel.TextColorKey = null;
			this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
			this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.previousLabel.TextMargin = 0;
			this.previousLabel.TextOpacity = 255;
			this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousLabel.TextUseParentText = true;
			this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previousButton
			// 
			this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
			this.previousButton.DatabaseKey = "Navigate.Previous";
			this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.previousButton.Hilighted = false;
			this.previousButton.Location = new System.Drawing.Point(919, 237);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new System.Drawing.Size(77, 77);
			this.previousButton.TabIndex = 34;
			this.previousButton.TextAlignLocked = false;
			this.previousButton.TextColorKey = null;
			this.previousButton.TextDatabaseKey = null;
			this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.previousButton.TextMargin = 0;
			this.previousButton.TextOpacity = 255;
			this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousButton.TextUseParentText = false;
			this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
			// 
			// blueReflection1
			// 
			this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
			this.blueReflection1.Location = new System.Drawing.Point(924, 307);
			this.blueReflection1.Name = "blueReflection1";
			this.blueReflection1.Size = new System.Drawing.Size(67, 29);
			this.blueReflection1.TabIndex = 36;
			// 
			// startOverButton
			// 
			this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
			this.startOverButton.DatabaseKey = "Navigate.StartOver";
			this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.startOverButton.Hilighted = false;
			this.startOverButton.Location = new System.Drawing.Point(919, 372);
			this.startOverButton.Name = "startOverButton";
			this.startOverButton.Size = new System.Drawing.Size(77, 77);
			this.startOverButton.TabIndex = 37;
			this.startOverButton.TextAlignLocked = false;
			this.startOverButton.TextColorKey = null;
			this.startOverButton.TextDatabaseKey = null;
			this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.startOverButton.TextMargin = 0;
			this.startOverButton.TextOpacity = 255;
			this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.startOverButton.TextUseParentText = false;
			this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
			this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
			// 
			// startOverLabel
			// 
			this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
			this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.startOverLabel.ForeColor = System.Drawing.Color.White;
			this.startOverLabel.Location = new System.Drawing.Point(906, 452);
			this.startOverLabel.Name = "startOverLabel";
			this.startOverLabel.Size = new System.Drawing.Size(104, 48);
			this.startOverLabel.TabIndex = 38;
			this.startOverLabel.Text = "Reset";
			this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.startOverLabel.TextAlignLocked = false;
			this.startOverLabel.TextColorKey = null;
			this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
			this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.startOverLabel.TextMargin = 0;
			this.startOverLabel.TextOpacity = 255;
			this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.startOverLabel.TextUseParentText = true;
			this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// blueReflection2
			// 
			this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
			this.blueReflection2.Location = new System.Drawing.Point(924, 442);
			this.blueReflection2.Name = "blueReflection2";
			this.blueReflection2.Size = new System.Drawing.Size(67, 29);
			this.blueReflection2.TabIndex = 39;
			// 
			// originalPlatform
			// 
			this.originalPlatform.DatabaseKey = "Edit.OriginalPlatform";
			this.originalPlatform.Location = new System.Drawing.Point(9, 512);
			this.originalPlatform.Name = "originalPlatform";
			this.originalPlatform.Size = new System.Drawing.Size(438, 79);
			this.originalPlatform.TabIndex = 40;
			// 
			// editedPlatform
			// 
			this.editedPlatform.DatabaseKey = "Edit.EditedPlatform";
			this.editedPlatform.Location = new System.Drawing.Point(447, 512);
			this.editedPlatform.Name = "editedPlatform";
			this.editedPlatform.Size = new System.Drawing.Size(438, 249);
			this.editedPlatform.TabIndex = 41;
			// 
			// FormEditVibrancy
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.correctionLabel);
			this.Controls.Add(this.saveLabel);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.resetLabel);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.moreCorrection);
			this.Controls.Add(this.lessCorrection);
			this.Controls.Add(this.valueBackground);
			this.Controls.Add(this.vibrancyLabel);
			this.Controls.Add(this.startOverButton);
			this.Controls.Add(this.startOverLabel);
			this.Controls.Add(this.blueReflection2);
			this.Controls.Add(this.previousButton);
			this.Controls.Add(this.previousLabel);
			this.Controls.Add(this.blueReflection1);
			this.Controls.Add(this.yellowReflect);
			this.Controls.Add(this.navigationBackground);
			this.Controls.Add(this.afterViewer);
			this.Controls.Add(this.editedBackground);
			this.Controls.Add(this.beforeViewer);
			this.Controls.Add(this.originalBackground);
			this.Controls.Add(this.afterLabel);
			this.Controls.Add(this.editedPlatform);
			this.Controls.Add(this.beforeLabel);
			this.Controls.Add(this.originalPlatform);
			this.MessageText = "";
			this.MessageTextKey = "FormEditVibrancy.Message";
			this.Name = "FormEditVibrancy";
			this.Controls.SetChildIndex(this.originalPlatform, 0);
			this.Controls.SetChildIndex(this.beforeLabel, 0);
			this.Controls.SetChildIndex(this.editedPlatform, 0);
			this.Controls.SetChildIndex(this.afterLabel, 0);
			this.Controls.SetChildIndex(this.originalBackground, 0);
			this.Controls.SetChildIndex(this.beforeViewer, 0);
			this.Controls.SetChildIndex(this.editedBackground, 0);
			this.Controls.SetChildIndex(this.afterViewer, 0);
			this.Controls.SetChildIndex(this.navigationBackground, 0);
			this.Controls.SetChildIndex(this.yellowReflect, 0);
			this.Controls.SetChildIndex(this.blueReflection1, 0);
			this.Controls.SetChildIndex(this.previousLabel, 0);
			this.Controls.SetChildIndex(this.previousButton, 0);
			this.Controls.SetChildIndex(this.blueReflection2, 0);
			this.Controls.SetChildIndex(this.startOverLabel, 0);
			this.Controls.SetChildIndex(this.startOverButton, 0);
			this.Controls.SetChildIndex(this.vibrancyLabel, 0);
			this.Controls.SetChildIndex(this.valueBackground, 0);
			this.Controls.SetChildIndex(this.lessCorrection, 0);
			this.Controls.SetChildIndex(this.moreCorrection, 0);
			this.Controls.SetChildIndex(this.resetButton, 0);
			this.Controls.SetChildIndex(this.resetLabel, 0);
			this.Controls.SetChildIndex(this.saveButton, 0);
			this.Controls.SetChildIndex(this.saveLabel, 0);
			this.Controls.SetChildIndex(this.correctionLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the controller as a IController (or the dummy controller when in debug mode).
		/// </summary>
		private IController MyController
		{
			get
			{
				// The fallback applies only when no controller is attached and the form is in
				// debug mode; otherwise a controller that does not implement IController yields
				// null here.
				if (this.Controller == null && this.DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return this.Controller as IController;
			}
		}
		#region IKioskActionSettings Members

		/// <summary>
		/// Returns the value of the actionVisible property.
		/// </summary>
		public bool ActionVisible
		{
			// The base action button stays hidden because this form draws its own save button.
			get { return false; }
		}

		/// <summary>
		/// Returns the graphic key of the action button.
		/// </summary>
		public string ActionGraphicKey
		{
			get { return "ICE_SAVE"; }
		}

		/// <summary>
		/// Returns the text key of the action button.
		/// </summary>
		public string ActionTextKey
		{
			get { return "ICE_SAVE"; }
		}

		/// <summary>
		/// Perform the action for the Done button.
		/// </summary>
		public override void HandleAction()
		{
			// The edit is committed through the controller before the base action runs.
			MyController.EndEditing(true);
			base.HandleAction ();
		}

		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// Perform updates when the page is activated.
		/// </summary>
		public void KioskViewActivated()
		{
			// Clears any leftover render flag so the first preview on activation is not skipped.
			_rendering = false;
			_changesMade = false;
			// fill the Before image in with the original
			SetViewerImage( beforeViewer );

			// set up edit controller for this form
			MyController.BeginEditing();

			// The label and button states are read after BeginEditing, so they reflect the
			// controller's starting value.
			SetupButtons();

			// fill the After image in with the original
			SetViewerImage( afterViewer );

			// Audio plays only after both previews are in place.
			PlayAudio();
		}

		#endregion

		/// <summary>
		/// Performs actions when the Done button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			// Routes the on-form save button through the same path as the interface action.
			HandleAction();
		}

		/// <summary>
		/// Performs actions when the add persentage button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void moreCorrection_Click(object sender, System.EventArgs e)
		{
			// A click during a render is dropped rather than queued.
			if (_rendering)
			{
				return;
			}
			Cursor orgCursor = Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			_changesMade = true;

			// Any step up leaves room to go down again, so the down arrow is re-enabled.
			if (!this.lessCorrection.Enabled)
			{
				this.lessCorrection.Enabled = true;
			}
			int corr = MyController.Correction;
			corr++;
			// Disables the up arrow on reaching the top; with Min 0 and Max 9, stepping from 8
			// gives 9 and the button turns off.
			if (corr == MyController.MaxCorrection)
			{
				this.moreCorrection.Enabled = false;
			}

			// Guards the case where the value was already at the maximum, e.g. 9 + 1 = 10 is not
			// stored and no render happens.
			if (corr <= MyController.MaxCorrection)
			{
				MyController.Correction = corr;
				this.correctionLabel.Text = corr.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			// The original cursor is restored in every path that gets past the render check.
			System.Windows.Forms.Cursor.Current = orgCursor;
		}

		/// <summary>
		/// Performs actions when the sub persentage button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lessCorrection_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			Cursor orgCursor = Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			_changesMade = true;

			// Mirror of the up handler: a step down always makes room to go up again.
			if (!this.moreCorrection.Enabled)
			{
				this.moreCorrection.Enabled = true;
			}
			int corr = MyController.Correction;
			corr--;
			// Disables the down arrow on reaching the bottom; with Min 0, stepping from 1 gives 0
			// and the button turns off.
			if (corr == MyController.MinCorrection)
			{
				this.lessCorrection.Enabled = false;
			}

			// A value below the minimum, e.g. 0 - 1 = -1, is neither stored nor rendered.
			if (corr >= MyController.MinCorrection)
			{

				MyController.Correction = corr;
				this.correctionLabel.Text = corr.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			System.Windows.Forms.Cursor.Current = orgCursor;
		}

		/// <summary>
		/// Performs actions when the 'Reset' button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void resetButton_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			Cursor orgCursor = Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// Reset counts as no pending change, unlike the arrow handlers.
			_changesMade = false;

			// The controller decides the reset value; SetupButtons then reads it back for the
			// label and arrows.
			MyController.Reset();

			SetupButtons();
			SetViewerImage(afterViewer);
			System.Windows.Forms.Cursor.Current = orgCursor;
		}

		/// <summary>
		/// Sets the relevant image in the viewer control on this page.
		/// </summary>
		/// <param name="viewer">The viewer to set the image for.</param>
		private void SetViewerImage( ImaViewer viewer )
		{
			// Prevents a nested render while one is in progress.
			if (_rendering)
			{
				return;
			}
			try
			{
				_rendering = true;
				// Requests a preview sized to the larger side of the viewer, e.g. 412 for the 412
				// by 412 viewers.
				int maxDimension = viewer.Width > viewer.Height ? viewer.Width : viewer.Height;
				// The source image is disposed as soon as the assignment returns, so the viewer
				// must not keep using this instance afterwards.
				using (Image imSrc = MyController.GetPreviewImage(maxDimension))
				{
					viewer.PreRenderedImageSource = imSrc;
				}
			}
			catch (Exception exc)
			{
				// A failed preview is only logged; the viewer keeps whatever it showed before.
				_logger.LogErr("Exception occurred in FormEditVibrancy.SetViewerImage() : {0}.", exc.Message);
			}
			// Placed after the catch so the flag is cleared whether or not the preview succeeded.
			_rendering = false;
		}
		/// <summary>
		/// Updates the enabled state of the Less and Add corrections buttons
		/// to match the controller's correction value.
		/// </summary>
		private void SetupButtons()
		{
			// The label always shows the controller's value in invariant digits, whatever the
			// culture.
			this.correctionLabel.Text = MyController.Correction.ToString(NumberFormatInfo.InvariantInfo);
			// Only an exact match with the minimum disables the down arrow; values outside the
			// range leave it enabled.
			if (MyController.Correction == MyController.MinCorrection)
			{
				this.lessCorrection.Enabled = false;
			}
			else
			{
				this.lessCorrection.Enabled = true;
			}

			// Likewise, only an exact match with the maximum disables the up arrow.
			if (MyController.Correction == MyController.MaxCorrection)
			{
				this.moreCorrection.Enabled = false;
			}
			else
			{
				this.moreCorrection.Enabled = true;
			}
		}

		/// <summary>
		/// Performs actions when the 'Previous' button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void previousButton_Click(object sender, System.EventArgs e)
		{
			// The base class carries out the navigation.
			HandlePrevious();
		}

		/// <summary>
		/// Peforms actions when the StartOver button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void startOverButton_Click(object sender, System.EventArgs e)
		{
			// The base class carries out the start-over.
			HandleStartOver();
		}

		#region IKioskForm Members

		/// <summary>
		/// Returns value indicating if the previous button should be displayed.
		/// </summary>
		public override bool PreviousVisible
		{
			// Hidden in the base layout because this form places its own previous button.
			get { return false; }
		}

		/// <summary>
		/// Returns value indicating if the start over button should be displayed.
		/// </summary>
		public override bool StartOverVisible
		{
			// Hidden in the base layout because this form places its own start-over button.
			get { return false; }
		}
		#endregion

		#region IController Interface
		/// <summary>
		/// FormEditVibrancy controller interface.
		/// </summary>
		public interface IController
		{
			/// <summary>
			/// Called before the page is loaded.
			/// </summary>
			void EnteringForm();

			/// <summary>
			/// Called when the page becomes active to begin editing.
			/// </summary>
			void BeginEditing();

			/// <summary>
			/// Called when leaving the form.
			/// </summary>
			/// <param name="commit">Value indicating
			/// whether the edits should be committed or cancelled.</param>
			void EndEditing(bool commit);

			/// <summary>
			/// Called to reset the edit.
			/// </summary>
			void Reset();

			/// <summary>
			/// Gets a preview image for the used in the Viewers on the page.
			/// </summary>
			/// <param name="maxDimension">The maximum dimension
			/// of the image requested.</param>
			/// <returns>An Image object for the viewer.</returns>
			Image GetPreviewImage(int maxDimension);

			/// <summary>
			/// Returns the maximum correction value.
			/// </summary>
			int MaxCorrection { get;}

			/// <summary>
			/// Returns the minimum correction value.
			/// </summary>
			int MinCorrection { get;}

			/// <summary>
			/// Gets or sets the current correction value.
			/// </summary>
			int Correction { get; set;}
		}

		#endregion

		#region DummyController
		/// <summary>
		/// Dummy controller class.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			/// <summary>
			/// Dummy contructor.
			/// </summary>
			/// <param name="navigator">Navigator object.</param>
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

			/// <summary>
			/// Called before the page is loaded.
			/// </summary>
			public void EnteringForm()
			{
			}

			/// <summary>
			/// Called when the page becomes active to begin editing.
			/// </summary>
			public void BeginEditing()
			{
			}

			/// <summary>
			/// Called when leaving the form.
			/// </summary>
			/// <param name="commit">Value indicating
			/// whether the edits should be committed or cancelled.</param>
			public void EndEditing(bool commit)
			{
			}

			/// <summary>
			/// Called to reset the edit.
			/// </summary>
			public void Reset()
			{
			}

			/// <summary>
			/// Gets a preview image for the used in the Viewers on the page.
			/// </summary>
			/// <param name="maxDimension">The maximum dimension
			/// of the image requested.</param>
			/// <returns>An Image object for the viewer.</returns>
			public Image GetPreviewImage(int maxDimension)
			{
				// Returns a blank square bitmap of the requested size so the viewers have
				// something to draw in debug mode.
				return new Bitmap(maxDimension, maxDimension);
			}

			/// <summary>
			/// Returns the maximum correction value.
			/// </summary>
			public int MaxCorrection
			{
				// Gives a debug range of 0 to 9.
				get { return 9; }
			}

			/// <summary>
			/// Returns the minimum correction value.
			/// </summary>
			public int MinCorrection
			{
				get { return 0; }
			}

			/// <summary>
			/// Gets or sets the current correction value.
			/// </summary>
			public int Correction
			{
				// Always reads back 0, so in debug mode each up click shows 1 and the value never
				// climbs further.
				get
				{
					return 0;
				}
				// Assigned values are discarded.
				set
				{
				}
			}
		}
		#endregion
	}
}
