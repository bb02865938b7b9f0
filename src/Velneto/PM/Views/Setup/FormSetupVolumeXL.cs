/*
 * Lets a kiosk operator set master and button-click volume with two track bars, and plays a sample
 * at the chosen button level. Each slider move goes straight to the controller and marks the form
 * dirty. The Done action asks the controller to save all settings, and the dirty flag decides
 * whether leaving prompts for verification. On activation the controller is told the form is
 * entering, the sliders are filled from it, and the dirty flag is cleared last.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;
using PmController = Velneto.PM.Views.Setup.FormSetupVolume.IController;

namespace Velneto.PM.Views.Setup
{
	public class FormSetupVolumeXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, ICoordinateLocalizer
	{
		private KioskTrackBar masterVolTracker;
		private KioskTrackBar buttonTracker;
		private TransparentLabel masterVolumeLabel;
		private TransparentLabel buttonVolumeLabel;
		private ImageButtonWithLabel btnClickTestButton;
		private LoggingHelper _logger = null;
        /// <summary>
        /// Set by either slider's ValueChanged handler and cleared at the end of
        /// KioskViewActivated; PromptForVerify reports it.
        /// </summary>
        private bool formUpdated;
		#region Class variables
		/// <summary>
		/// Fixed 0 to 100 range for the button slider, while the master slider takes its range from
		/// the controller.
		/// </summary>
		static private int MIN_VOLUME_RATIO = 0;
		static private int MAX_VOLUME_RATIO = 100;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null when the assigned controller does not implement this form's IController, because
		/// the cast uses as.
		/// </summary>
		private PmController MyController
		{
			get
			{
				return Controller as PmController;
			}
		}

		#region Constructor
		public FormSetupVolumeXL() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public FormSetupVolumeXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			_logger = new LoggingHelper("FormSetupVolumeXL");
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		private void masterVolTracker_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Sends each new value to the controller immediately; saving happens separately in
		/// HandleAction.
		/// </summary>
		private void masterVolTracker_ValueChanged(object sender, System.EventArgs e)
		{
		    formUpdated =  true;
			MyController.SetMasterVolume(masterVolTracker.Value);
		}

		private void buttonTracker_ValueChanged(object sender, System.EventArgs e)
		{
            formUpdated =  true;
			MyController.SetButtonVolume(buttonTracker.Value);
		}

		private void btnClickTestButton_Click(object sender, System.EventArgs e)
		{
			//Check for media
			string audioFile = MediaSupport.Instance.GetMultiMedia("FormSetupVolume.ButtonTest");
			audioFile = PathAccessor.Qualify(audioFile);
			// Plays the sample at the button slider's current value, so the operator hears the
			// level before saving.
			Velneto.RetailPlatform.Media.AudioHelper.StartAudio(audioFile, buttonTracker.Value);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Windows.Forms designer support.
		/// Do not modify the content of this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonVolumeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.masterVolumeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.masterVolTracker = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
			this.buttonTracker = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
			this.btnClickTestButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// buttonVolumeLabel
			// 
			this.buttonVolumeLabel.DatabaseKey = "FormSetupVolume.ButtonVolumeLabel";
			this.buttonVolumeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonVolumeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.buttonVolumeLabel.ForeColor = System.Drawing.Color.White;
			this.buttonVolumeLabel.IdentifierForControl = null;
			this.buttonVolumeLabel.Location = new System.Drawing.Point(15, 284);
			this.buttonVolumeLabel.Name = "buttonVolumeLabel";
			this.buttonVolumeLabel.Size = new System.Drawing.Size(148, 120);
			this.buttonVolumeLabel.StaticContentControl = true;
			this.buttonVolumeLabel.TabIndex = 13;
			this.buttonVolumeLabel.Text = "button click volume";
			this.buttonVolumeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonVolumeLabel.TextAlignLocked = true;
			this.buttonVolumeLabel.TextColorKey = null;
			this.buttonVolumeLabel.TextDatabaseKey = "FormSetupVolume.ButtonVolumeLabel";
			this.buttonVolumeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.buttonVolumeLabel.TextMargin = 0;
			this.buttonVolumeLabel.TextOpacity = 255;
			this.buttonVolumeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonVolumeLabel.TextUseParentText = true;
			this.buttonVolumeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// masterVolumeLabel
			// 
			this.masterVolumeLabel.DatabaseKey = "FormSetupVolume.MasterVolumeLabel";
			this.masterVolumeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.masterVolumeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.masterVolumeLabel.ForeColor = System.Drawing.Color.White;
			this.masterVolumeLabel.IdentifierForControl = null;
			this.masterVolumeLabel.Location = new System.Drawing.Point(15, 424);
			this.masterVolumeLabel.Name = "masterVolumeLabel";
			this.masterVolumeLabel.Size = new System.Drawing.Size(148, 120);
			this.masterVolumeLabel.StaticContentControl = true;
			this.masterVolumeLabel.TabIndex = 11;
			this.masterVolumeLabel.Text = "master volume";
			this.masterVolumeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.masterVolumeLabel.TextAlignLocked = true;
			this.masterVolumeLabel.TextColorKey = null;
			this.masterVolumeLabel.TextDatabaseKey = "FormSetupVolume.MasterVolumeLabel";
			this.masterVolumeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.masterVolumeLabel.TextMargin = 0;
			this.masterVolumeLabel.TextOpacity = 255;
			this.masterVolumeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.masterVolumeLabel.TextUseParentText = true;
			this.masterVolumeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// masterVolTracker
			// 
			this.masterVolTracker.AudioKey = null;
			this.masterVolTracker.BarKey = "FormSetupVolume.TrackBar";
			this.masterVolTracker.DrawBarToWidth = true;
			this.masterVolTracker.IdentifierForControl = null;
			this.masterVolTracker.KnobKey = "FormSetupVolume.VolScrub";
			this.masterVolTracker.LocalizedCoordsLanguage = "";
			this.masterVolTracker.Location = new System.Drawing.Point(167, 452);
			this.masterVolTracker.Maximum = 100;
			this.masterVolTracker.Minimum = 0;
			this.masterVolTracker.Name = "masterVolTracker";
			this.masterVolTracker.PositionTextBackgroundVisible = true;
			this.masterVolTracker.PositionTextBorderVisible = true;
			this.masterVolTracker.Size = new System.Drawing.Size(710, 64);
			this.masterVolTracker.StaticContentControl = true;
			this.masterVolTracker.TabIndex = 7;
			this.masterVolTracker.Value = 50;
			this.masterVolTracker.ValueChanged += new System.EventHandler(this.masterVolTracker_ValueChanged);
			this.masterVolTracker.Load += new System.EventHandler(this.masterVolTracker_Load);
			// 
			// buttonTracker
			// 
			this.buttonTracker.AudioKey = null;
			this.buttonTracker.BarKey = "FormSetupVolume.TrackBar";
			this.buttonTracker.DrawBarToWidth = true;
			this.buttonTracker.IdentifierForControl = null;
			this.buttonTracker.KnobKey = "FormSetupVolume.VolScrub";
			this.buttonTracker.LocalizedCoordsLanguage = "";
			this.buttonTracker.Location = new System.Drawing.Point(167, 312);
			this.buttonTracker.Maximum = 100;
			this.buttonTracker.Minimum = 0;
			this.buttonTracker.Name = "buttonTracker";
			this.buttonTracker.PositionTextBackgroundVisible = true;
			this.buttonTracker.PositionTextBorderVisible = true;
			this.buttonTracker.Size = new System.Drawing.Size(680, 64);
			this.buttonTracker.StaticContentControl = true;
			this.buttonTracker.TabIndex = 9;
			this.buttonTracker.Value = 100;
			this.buttonTracker.ValueChanged += new System.EventHandler(this.buttonTracker_ValueChanged);
			// 
			// btnClickTestButton
			// 
			this.btnClickTestButton.ButtonSize = new System.Drawing.Size(79, 79);
			this.btnClickTestButton.Checked = false;
			this.btnClickTestButton.ClickSoundMode =  Velneto.RetailPlatform.Gui.WinForm.ImageButton.SoundMode.NoClickSound;
			this.btnClickTestButton.DatabaseKey = "FormSetupVolume.TestVolume";
			this.btnClickTestButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnClickTestButton.Hilighted = false;
			this.btnClickTestButton.IdentifierForControl = null;
			this.btnClickTestButton.Location = new System.Drawing.Point(860, 302);
			this.btnClickTestButton.Name = "btnClickTestButton";
			this.btnClickTestButton.SecureLogging = false;
			this.btnClickTestButton.Size = new System.Drawing.Size(150, 132);
			this.btnClickTestButton.StaticContentControl = true;
			this.btnClickTestButton.TabIndex = 7;
			this.btnClickTestButton.Text = null;
			this.btnClickTestButton.TextAlignLocked = false;
			this.btnClickTestButton.TextColorKey = "Dialog.ButtonText";
			this.btnClickTestButton.TextDatabaseKey = "FormSetupVolume.TestLabel";
			this.btnClickTestButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnClickTestButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.btnClickTestButton.TextMargin = 0;
			this.btnClickTestButton.TextOpacity = 255;
			this.btnClickTestButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnClickTestButton.TextUseParentText = false;
			this.btnClickTestButton.Trimming = System.Drawing.StringTrimming.Word;
			this.btnClickTestButton.UseVisualStyleBackColor = true;
			this.btnClickTestButton.Click += new System.EventHandler(this.btnClickTestButton_Click);
			// 
			// FormSetupVolumeXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.btnClickTestButton);
			this.Controls.Add(this.buttonVolumeLabel);
			this.Controls.Add(this.masterVolumeLabel);
			this.Controls.Add(this.buttonTracker);
			this.Controls.Add(this.masterVolTracker);
			this.MessageTextKey = "FormSetupVolume.Message";
			this.Name = "FormSetupVolumeXL";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupVolumeXL";
			this.Controls.SetChildIndex(this.masterVolTracker, 0);
			this.Controls.SetChildIndex(this.buttonTracker, 0);
			this.Controls.SetChildIndex(this.masterVolumeLabel, 0);
			this.Controls.SetChildIndex(this.buttonVolumeLabel, 0);
			this.Controls.SetChildIndex(this.btnClickTestButton, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskActionSettings Members

		public bool ActionVisible { get { return true; }	}
		public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
		public string ActionTextKey { get { return "Navigate.Save"; } }

		public override void HandleAction()
		{
			MyController.SaveAllSettings();
            base.HandleAction();
		}

		/// <summary>
		/// True only after a slider has changed since the form was last activated.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if (formUpdated)
			{
				return true;
			}
			return false;
		}
		#endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
            if (MyController != null)
            {
                MyController.EnteringForm();
                masterVolTracker.Minimum = MyController.GetMasterVolMin();
                masterVolTracker.Maximum = MyController.GetMasterVolMax();
                masterVolTracker.Value = MyController.GetMasterVolume();
                buttonTracker.Value = MyController.GetButtonVolume() ;
                buttonTracker.Minimum = MIN_VOLUME_RATIO;
                buttonTracker.Maximum = MAX_VOLUME_RATIO;
                // Cleared after the slider values are loaded, because assigning Value can raise
                // ValueChanged and set the flag, and loading alone should not count as an edit.
                formUpdated = false;
            }
		}
		#endregion
	}
}
