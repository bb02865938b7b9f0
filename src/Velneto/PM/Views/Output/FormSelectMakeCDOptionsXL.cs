/*
 * Shows a choice between an archive CD and a custom CD, with a description under each button. Both
 * buttons send their clicks to Button_Click, which passes the clicked button's Name to the
 * controller for navigation. On activation, KioskViewActivated picks the audio, message and button
 * text keys by whether a retailer CD was requested for the current task. It then fills both
 * descriptions with values from the controller and calls EnteringForm last. Before the screen is
 * shown, InitializeKioskFormView lets the controller skip it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Output;
using Velneto.PM.Views.Output.CD;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;


namespace Velneto.PM.Views.Output
{
	public class FormSelectMakeCDOptionsXL : KioskFormBaseXL, IKioskViewTransition
    {
        #region --- member vars / properties ---
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;

        /// <summary>
        /// The "as" cast yields null when the controller does not implement this interface, and
        /// callers use the result without a null check.
        /// </summary>
        private FormSelectMakeCDOptions.IController MyController { get { return Controller as FormSelectMakeCDOptions.IController; } }

        private TransparentLabel screenLabel;
        private TransparentLabel ArchiveInstrLabel;
        private TransparentLabel CustomInstrLabel;
        protected ImageButtonWithLabel ArchiveBtn;
        protected ImageButtonWithLabel CustomBtn;
        #endregion

        #region --- constructor ---
        public FormSelectMakeCDOptionsXL(ViewSettings viewSettings)
            : base(viewSettings)
		{
			InitializeComponent();
            _logger = new LoggingHelper("FormSelectMakeCDOptionsXL");
		}
        #endregion

        #region --- clean up any resources being used ---
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion

        #region --- Designer ---

        /// <summary>
        /// The screenLabel is created hidden, and the instruction labels sit under their matching
        /// buttons at the same x positions (445 and 765).
        /// </summary>
        private void InitializeComponent()
        {
            this.screenLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ArchiveInstrLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.CustomInstrLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ArchiveBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.CustomBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // screenLabel
            // 
            this.screenLabel.DatabaseKey = null;
            this.screenLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.screenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.screenLabel.ForeColor = System.Drawing.Color.White;
            this.screenLabel.IdentifierForControl = null;
            this.screenLabel.Location = new System.Drawing.Point(495, 142);
            this.screenLabel.Name = "screenLabel";
            this.screenLabel.Size = new System.Drawing.Size(499, 22);
            this.screenLabel.StaticContentControl = true;
            this.screenLabel.TabIndex = 12;
            this.screenLabel.Text = "transparentLabel1";
            this.screenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.screenLabel.TextAlignLocked = false;
            this.screenLabel.TextColorKey = null;
            this.screenLabel.TextDatabaseKey = null;
            this.screenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.screenLabel.TextMargin = 0;
            this.screenLabel.TextOpacity = 255;
            this.screenLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.screenLabel.TextUseParentText = true;
            this.screenLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.screenLabel.Visible = false;
            // 
            // ArchiveInstrLabel
            // 
            this.ArchiveInstrLabel.DatabaseKey = "FormSelectMakeCDOptions.ArchiveDescription";
            this.ArchiveInstrLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ArchiveInstrLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.ArchiveInstrLabel.ForeColor = System.Drawing.Color.White;
            this.ArchiveInstrLabel.IdentifierForControl = null;
            this.ArchiveInstrLabel.Location = new System.Drawing.Point(445, 501);
            this.ArchiveInstrLabel.Name = "ArchiveInstrLabel";
            this.ArchiveInstrLabel.Size = new System.Drawing.Size(271, 340);
            this.ArchiveInstrLabel.StaticContentControl = true;
            this.ArchiveInstrLabel.TabIndex = 13;
            this.ArchiveInstrLabel.Text = "transparentLabel1";
            this.ArchiveInstrLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ArchiveInstrLabel.TextAlignLocked = false;
            this.ArchiveInstrLabel.TextColorKey = "Dialog.ButtonText";
            this.ArchiveInstrLabel.TextDatabaseKey = "FormSelectMakeCDOptions.ArchiveDescription";
            this.ArchiveInstrLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.ArchiveInstrLabel.TextMargin = 0;
            this.ArchiveInstrLabel.TextOpacity = 255;
            this.ArchiveInstrLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ArchiveInstrLabel.TextUseParentText = true;
            this.ArchiveInstrLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // CustomInstrLabel
            // 
            this.CustomInstrLabel.DatabaseKey = "FormSelectMakeCDOptions.CustomDescription";
            this.CustomInstrLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.CustomInstrLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.CustomInstrLabel.ForeColor = System.Drawing.Color.White;
            this.CustomInstrLabel.IdentifierForControl = null;
            this.CustomInstrLabel.Location = new System.Drawing.Point(765, 501);
            this.CustomInstrLabel.Name = "CustomInstrLabel";
            this.CustomInstrLabel.Size = new System.Drawing.Size(271, 340);
            this.CustomInstrLabel.StaticContentControl = true;
            this.CustomInstrLabel.TabIndex = 14;
            this.CustomInstrLabel.Text = "transparentLabel1";
            this.CustomInstrLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.CustomInstrLabel.TextAlignLocked = false;
            this.CustomInstrLabel.TextColorKey = "Dialog.ButtonText";
            this.CustomInstrLabel.TextDatabaseKey = "FormSelectMakeCDOptions.CustomDescription";
            this.CustomInstrLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.CustomInstrLabel.TextMargin = 0;
            this.CustomInstrLabel.TextOpacity = 255;
            this.CustomInstrLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.CustomInstrLabel.TextUseParentText = true;
            this.CustomInstrLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ArchiveBtn
            // 
            this.ArchiveBtn.ButtonSize = new System.Drawing.Size(180, 180);
            this.ArchiveBtn.Checked = false;
            this.ArchiveBtn.DatabaseKey = "FormSelectMakeCDOptions.Archive";
            this.ArchiveBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.ArchiveBtn.Hilighted = false;
            this.ArchiveBtn.IdentifierForControl = null;
            this.ArchiveBtn.Location = new System.Drawing.Point(445, 174);
            this.ArchiveBtn.Name = "ArchiveBtn";
            this.ArchiveBtn.SecureLogging = false;
            this.ArchiveBtn.Size = new System.Drawing.Size(250, 280);
            this.ArchiveBtn.StaticContentControl = true;
            this.ArchiveBtn.TabIndex = 23;
            this.ArchiveBtn.Tag = Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType.Archive;
            this.ArchiveBtn.Text = "allButton";
            this.ArchiveBtn.TextAlignLocked = false;
            this.ArchiveBtn.TextColorKey = "Dialog.ButtonText";
            this.ArchiveBtn.TextDatabaseKey = "FormSelectMakeCDOptions.Archive";
            this.ArchiveBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.ArchiveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ArchiveBtn.TextMargin = 0;
            this.ArchiveBtn.TextOpacity = 255;
            this.ArchiveBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ArchiveBtn.TextUseParentText = false;
            this.ArchiveBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.ArchiveBtn.UseVisualStyleBackColor = true;
            this.ArchiveBtn.Click += new System.EventHandler(this.Button_Click);
            // 
            // CustomBtn
            // 
            this.CustomBtn.ButtonSize = new System.Drawing.Size(180, 180);
            this.CustomBtn.Checked = false;
            this.CustomBtn.DatabaseKey = "FormSelectMakeCDOptions.Custom";
            this.CustomBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.CustomBtn.Hilighted = false;
            this.CustomBtn.IdentifierForControl = null;
            this.CustomBtn.Location = new System.Drawing.Point(765, 174);
            this.CustomBtn.Name = "CustomBtn";
            this.CustomBtn.SecureLogging = false;
            this.CustomBtn.Size = new System.Drawing.Size(250, 280);
            this.CustomBtn.StaticContentControl = true;
            this.CustomBtn.TabIndex = 24;
            this.CustomBtn.Tag = Velneto.PM.Views.Output.CD.FormAddCDtoOrder.AddCDDialogEventType.Custom;
            this.CustomBtn.Text = "selectedButton";
            this.CustomBtn.TextAlignLocked = false;
            this.CustomBtn.TextColorKey = "Dialog.ButtonText";
            this.CustomBtn.TextDatabaseKey = "FormSelectMakeCDOptions.Custom";
            this.CustomBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.CustomBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.CustomBtn.TextMargin = 0;
            this.CustomBtn.TextOpacity = 255;
            this.CustomBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.CustomBtn.TextUseParentText = false;
            this.CustomBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.CustomBtn.UseVisualStyleBackColor = true;
            this.CustomBtn.Click += new System.EventHandler(this.Button_Click);
            // 
            // FormSelectMakeCDOptionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.CustomBtn);
            this.Controls.Add(this.ArchiveBtn);
            this.Controls.Add(this.CustomInstrLabel);
            this.Controls.Add(this.ArchiveInstrLabel);
            this.Controls.Add(this.screenLabel);
            this.MessageTextKey = "FormSelectMakeCDOptions.Instuctions";
            this.Name = "FormSelectMakeCDOptionsXL";
            this.ScreenTitleTextKey = "FormSelectMakeCDOptionsXL.ScreenTitle";
            this.ShowInTaskbar = false;
            this.Text = "FormSelectMakeCDOptionsXL";
            this.Controls.SetChildIndex(this.screenLabel, 0);
            this.Controls.SetChildIndex(this.ArchiveInstrLabel, 0);
            this.Controls.SetChildIndex(this.CustomInstrLabel, 0);
            this.Controls.SetChildIndex(this.ArchiveBtn, 0);
            this.Controls.SetChildIndex(this.CustomBtn, 0);
            this.ResumeLayout(false);

        }

		#endregion

        #region --- events ---
        /// <summary>
        /// The Name passed on is "ArchiveBtn" or "CustomBtn", so renaming a button changes what the
        /// controller receives. The Tag values set in the designer are not read here.
        /// </summary>
        private void Button_Click(object sender, System.EventArgs e)
        {
            ImageButton btn = sender as ImageButton;
            // A click whose sender is not an ImageButton is ignored.
            if (btn == null) return;

            _logger.LogDebug(btn.Name);

            MyController.ThinkAndNavigate(btn.Name);
        }
        #endregion

        #region --- IKioskViewTransition Members ---

        public void KioskViewActivated()
        {
            RetailerCDHelper retailerCDHelper = new RetailerCDHelper();

            bool isRetailCD = false;
            if (retailerCDHelper.RetailerCDRequested(TaskId))
            {
                // Only a retailer label of "RetailerCDText.Snappy" gets its own button keys. Both
                // retailer branches share the same audio and message keys.
                if(retailerCDHelper.TextLabel == "RetailerCDText.Snappy")
                {
                    AudioKey = "FormSelectMakeCDOptions.RetailerAudio";
                    this.MessageTextKey = "FormSelectMakeCDOptions_RetailerCD.Instuctions";
                    this.ArchiveBtn.DatabaseKey = "FormSelectMakeCDOptions_SnappyRetailerCD.Archive";
                    this.CustomBtn.DatabaseKey = "FormSelectMakeCDOptions_SnappyRetailerCD.Custom";
                }
                else
                {
                    AudioKey = "FormSelectMakeCDOptions.RetailerAudio";
                    this.MessageTextKey = "FormSelectMakeCDOptions_RetailerCD.Instuctions";
                    this.ArchiveBtn.DatabaseKey = "FormSelectMakeCDOptions_RetailerCD.Archive";
                    this.CustomBtn.DatabaseKey = "FormSelectMakeCDOptions_RetailerCD.Custom";
                }
                // This flag is later passed to GetCustomCDNumPictandMaxCDs, so the custom
                // description's values depend on the retailer case.
                isRetailCD = true;
            }
            else
            {
                AudioKey = "FormSelectMakeCDOptions.Audio";
                this.MessageTextKey = "FormSelectMakeCDOptions.Instuctions";
                this.ArchiveBtn.DatabaseKey = "FormSelectMakeCDOptions.Archive";
                this.CustomBtn.DatabaseKey = "FormSelectMakeCDOptions.Custom";
            }

            // 2 options to take into account, Retail CD and Yearly Archive CD

            // Custom CD properties for display on screen
            string[] substParams = MyController.GetCustomCDNumPictandMaxCDs(isRetailCD);
            // Yearly Archive CD properties for display on screen
            string[] substParams1 = MyController.GetArchiveCDSizeStr();

            // The substituted text is assigned to TextDatabaseKey, which replaces the designer key
            // on every activation. The first array fills the custom description and the second
            // fills the archive one.
            CustomInstrLabel.TextDatabaseKey = MediaSupport.Instance.GetTextStringSubst(
                    "FormSelectMakeCDOptions.CustomDescription",
                    substParams);

            ArchiveInstrLabel.TextDatabaseKey = MediaSupport.Instance.GetTextStringSubst(
                    "FormSelectMakeCDOptions.ArchiveDescription",
                    substParams1);

            // The controller is told the form is entered only after all text keys have been set.
            MyController.EnteringForm();

        }

        public override ViewChange InitializeKioskFormView()
        {
            // Returning NoChangePerform lets the controller skip this screen entirely.
            if (!MyController.ShouldShowForm())
                return ViewChange.NoChangePerform;

            return ViewChange.ChangePerform;
        }
        #endregion
    }
}
