/*
 * A modal kiosk dialog for choosing one of three roles (do nothing, host or satellite) through
 * three radio toggle buttons, plus a satellite number stepped through a list of allowed values.
 * Callers set the allowed numbers, host availability and the initial role, then call ShowDialog
 * and read GetKioskType and GetSatelliteNumber. satelliteIndex points into satelliteNumbers and
 * decides the displayed number, and FixSatEnableStatus refreshes the arrow buttons after each
 * change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.PM.KioskPing;
using Velneto.PM.GUIComponents;



namespace Velneto.PM.SaveLoadSettings
{
	public class DialogSelectSlot : KioskMessageBox
   {
      private ImageToggleButton satelliteButton;
      private TransparentLabel satLabel;
      private ImageToggleButton hostButton;
      private TransparentLabel hostLabel;
      private ImageToggleButton doNothingButton;
      private TransparentLabel doNothingLabel;
      private TransparentLabel satelliteNumber;
      private ImageButton satNumUp;
      private ImageButton satNumDown;
      private TransparentLabel satNumLabel;
      private System.ComponentModel.Container components = null;
      private RadioGroup ktgroup;
      private int satelliteIndex;
      /// <summary>
      /// The default list holds one value, so both arrows stay disabled until a longer list is
      /// supplied.
      /// </summary>
      private int[] satelliteNumbers = new int[]{1};
      public readonly string DoNothing = "DoNothing";

      public DialogSelectSlot()
      {
         InitializeComponent();
         ktgroup = new RadioGroup(new ImageToggleButton[] {doNothingButton, hostButton, satelliteButton});
         ktgroup.AlwaysOneChecked = true;
         ktgroup.SelectionChanged += new EventHandler(ktgroup_SelectionChanged);
			AllowBaselineToMove = true;
      }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.satelliteButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
          this.satLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
          this.hostButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
          this.hostLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
          this.doNothingButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
          this.doNothingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
          this.satelliteNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
          this.satNumUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
          this.satNumDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
          this.satNumLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
          this.SuspendLayout();
          //
          // messageLabel
          //
          this.messageLabel.Name = "messageLabel";
          this.messageLabel.Size = new System.Drawing.Size(680, 192);
          // 
          // satelliteButton
          // 
          this.satelliteButton.Checked = false;
          this.satelliteButton.DatabaseKey = "Common.Radio";
          this.satelliteButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.satelliteButton.Hilighted = false;
          this.satelliteButton.Location = new System.Drawing.Point(48, 440);
          this.satelliteButton.Name = "satelliteButton";
          this.satelliteButton.Size = new System.Drawing.Size(62, 62);
          this.satelliteButton.TabIndex = 18;
          this.satelliteButton.Text = "imageToggleButton1";
          this.satelliteButton.TextAlignLocked = false;
          this.satelliteButton.TextColorKey = null;
          this.satelliteButton.TextDatabaseKey = null;
          this.satelliteButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.satelliteButton.TextMargin = 0;
          this.satelliteButton.TextOpacity = 255;
          this.satelliteButton.TextTrimming = System.Drawing.StringTrimming.Word;
          this.satelliteButton.TextUseParentText = false;
          this.satelliteButton.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // satLabel
          // 
          this.satLabel.DatabaseKey = "MultiStationSettings.Satellite";
          this.satLabel.Font = new System.Drawing.Font("Arial", 10F);
          this.satLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListBoxItem;
          this.satLabel.ForeColor = System.Drawing.Color.White;
          this.satLabel.Location = new System.Drawing.Point(144, 440);
          this.satLabel.Name = "satLabel";
          this.satLabel.Size = new System.Drawing.Size(280, 62);
          this.satLabel.TabIndex = 19;
          this.satLabel.Text = "transparentLabel1";
          this.satLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.satLabel.TextAlignLocked = false;
          this.satLabel.TextColorKey = null;
          this.satLabel.TextDatabaseKey = "MultiStationSettings.Satellite";
          this.satLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListBoxItem;
          this.satLabel.TextMargin = 0;
          this.satLabel.TextOpacity = 255;
          this.satLabel.TextTrimming = System.Drawing.StringTrimming.Word;
          this.satLabel.TextUseParentText = true;
          this.satLabel.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // hostButton
          // 
          this.hostButton.Checked = false;
          this.hostButton.DatabaseKey = "Common.Radio";
          this.hostButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.hostButton.Hilighted = false;
          this.hostButton.Location = new System.Drawing.Point(48, 360);
          this.hostButton.Name = "hostButton";
          this.hostButton.Size = new System.Drawing.Size(62, 62);
          this.hostButton.TabIndex = 16;
          this.hostButton.Text = "imageToggleButton1";
          this.hostButton.TextAlignLocked = false;
          this.hostButton.TextColorKey = null;
          this.hostButton.TextDatabaseKey = null;
          this.hostButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.hostButton.TextMargin = 0;
          this.hostButton.TextOpacity = 255;
          this.hostButton.TextTrimming = System.Drawing.StringTrimming.Word;
          this.hostButton.TextUseParentText = false;
          this.hostButton.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // hostLabel
          // 
          this.hostLabel.DatabaseKey = "MultiStationSettings.Host";
          this.hostLabel.Font = new System.Drawing.Font("Arial", 10F);
          this.hostLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListBoxItem;
          this.hostLabel.ForeColor = System.Drawing.Color.White;
          this.hostLabel.Location = new System.Drawing.Point(144, 360);
          this.hostLabel.Name = "hostLabel";
          this.hostLabel.Size = new System.Drawing.Size(280, 62);
          this.hostLabel.TabIndex = 17;
          this.hostLabel.Text = "transparentLabel1";
          this.hostLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.hostLabel.TextAlignLocked = false;
          this.hostLabel.TextColorKey = null;
          this.hostLabel.TextDatabaseKey = "MultiStationSettings.Host";
          this.hostLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListBoxItem;
          this.hostLabel.TextMargin = 0;
          this.hostLabel.TextOpacity = 255;
          this.hostLabel.TextTrimming = System.Drawing.StringTrimming.Word;
          this.hostLabel.TextUseParentText = true;
          this.hostLabel.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // doNothingButton
          // 
          this.doNothingButton.Checked = false;
          this.doNothingButton.DatabaseKey = "Common.Radio";
          this.doNothingButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.doNothingButton.Hilighted = false;
          this.doNothingButton.Location = new System.Drawing.Point(48, 280);
          this.doNothingButton.Name = "doNothingButton";
          this.doNothingButton.Size = new System.Drawing.Size(62, 62);
          this.doNothingButton.TabIndex = 14;
          this.doNothingButton.Text = "imageToggleButton1";
          this.doNothingButton.TextAlignLocked = false;
          this.doNothingButton.TextColorKey = null;
          this.doNothingButton.TextDatabaseKey = null;
          this.doNothingButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.doNothingButton.TextMargin = 0;
          this.doNothingButton.TextOpacity = 255;
          this.doNothingButton.TextTrimming = System.Drawing.StringTrimming.Word;
          this.doNothingButton.TextUseParentText = false;
          this.doNothingButton.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // doNothingLabel
          // 
          this.doNothingLabel.DatabaseKey = "MultiStationSettings.DoNothing";
          this.doNothingLabel.Font = new System.Drawing.Font("Arial", 10F);
          this.doNothingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListBoxItem;
          this.doNothingLabel.ForeColor = System.Drawing.Color.White;
          this.doNothingLabel.Location = new System.Drawing.Point(144, 280);
          this.doNothingLabel.Name = "doNothingLabel";
          this.doNothingLabel.Size = new System.Drawing.Size(280, 62);
          this.doNothingLabel.TabIndex = 15;
          this.doNothingLabel.Text = "transparentLabel1";
          this.doNothingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.doNothingLabel.TextAlignLocked = false;
          this.doNothingLabel.TextColorKey = null;
          this.doNothingLabel.TextDatabaseKey = "MultiStationSettings.DoNothing";
          this.doNothingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListBoxItem;
          this.doNothingLabel.TextMargin = 0;
          this.doNothingLabel.TextOpacity = 255;
          this.doNothingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
          this.doNothingLabel.TextUseParentText = true;
          this.doNothingLabel.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // satelliteNumber
          // 
          this.satelliteNumber.DatabaseKey = null;
          this.satelliteNumber.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
          this.satelliteNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DateEntryField;
          this.satelliteNumber.ForeColor = System.Drawing.Color.Black;
          this.satelliteNumber.Location = new System.Drawing.Point(480, 384);
          this.satelliteNumber.Name = "satelliteNumber";
          this.satelliteNumber.Size = new System.Drawing.Size(63, 34);
          this.satelliteNumber.TabIndex = 42;
          this.satelliteNumber.Text = "1";
          this.satelliteNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
          this.satelliteNumber.TextAlignLocked = false;
          this.satelliteNumber.TextColorKey = null;
          this.satelliteNumber.TextDatabaseKey = null;
          this.satelliteNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DateEntryField;
          this.satelliteNumber.TextMargin = 0;
          this.satelliteNumber.TextOpacity = 255;
          this.satelliteNumber.TextTrimming = System.Drawing.StringTrimming.Word;
          this.satelliteNumber.TextUseParentText = true;
          this.satelliteNumber.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // satNumUp
          // 
          this.satNumUp.DatabaseKey = "Common.SmallArrowUp";
          this.satNumUp.Enabled = false;
          this.satNumUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.satNumUp.Hilighted = false;
          this.satNumUp.Location = new System.Drawing.Point(472, 336);
          this.satNumUp.Name = "satNumUp";
          this.satNumUp.Size = new System.Drawing.Size(75, 43);
          this.satNumUp.TabIndex = 41;
          this.satNumUp.Text = "imageButton1";
          this.satNumUp.TextAlignLocked = false;
          this.satNumUp.TextColorKey = null;
          this.satNumUp.TextDatabaseKey = null;
          this.satNumUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.satNumUp.TextMargin = 0;
          this.satNumUp.TextOpacity = 255;
          this.satNumUp.TextTrimming = System.Drawing.StringTrimming.Word;
          this.satNumUp.TextUseParentText = false;
          this.satNumUp.Trimming = System.Drawing.StringTrimming.Word;
          this.satNumUp.Click += new System.EventHandler(this.satNumUp_Click);
          // 
          // satNumDown
          // 
          this.satNumDown.DatabaseKey = "Common.SmallArrowDown";
          this.satNumDown.Enabled = false;
          this.satNumDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.satNumDown.Hilighted = false;
          this.satNumDown.Location = new System.Drawing.Point(472, 416);
          this.satNumDown.Name = "satNumDown";
          this.satNumDown.Size = new System.Drawing.Size(75, 43);
          this.satNumDown.TabIndex = 40;
          this.satNumDown.Text = "primaryDown";
          this.satNumDown.TextAlignLocked = false;
          this.satNumDown.TextColorKey = null;
          this.satNumDown.TextDatabaseKey = null;
          this.satNumDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
          this.satNumDown.TextMargin = 0;
          this.satNumDown.TextOpacity = 255;
          this.satNumDown.TextTrimming = System.Drawing.StringTrimming.Word;
          this.satNumDown.TextUseParentText = false;
          this.satNumDown.Trimming = System.Drawing.StringTrimming.Word;
          this.satNumDown.Click += new System.EventHandler(this.satNumDown_Click);
          // 
          // satNumLabel
          // 
          this.satNumLabel.DatabaseKey = "MultiStationSettings.SatelliteNumber";
          this.satNumLabel.Enabled = false;
          this.satNumLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
          this.satNumLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DateEntryField;
          this.satNumLabel.ForeColor = System.Drawing.Color.White;
          this.satNumLabel.Location = new System.Drawing.Point(552, 368);
          this.satNumLabel.Name = "satNumLabel";
          this.satNumLabel.Size = new System.Drawing.Size(185, 66);
          this.satNumLabel.TabIndex = 39;
          this.satNumLabel.Text = "Satellite Number";
          this.satNumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.satNumLabel.TextAlignLocked = false;
          this.satNumLabel.TextColorKey = null;
          this.satNumLabel.TextDatabaseKey = "MultiStationSettings.SatelliteNumber";
          this.satNumLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DateEntryField;
          this.satNumLabel.TextMargin = 0;
          this.satNumLabel.TextOpacity = 255;
          this.satNumLabel.TextTrimming = System.Drawing.StringTrimming.Word;
          this.satNumLabel.TextUseParentText = true;
          this.satNumLabel.Trimming = System.Drawing.StringTrimming.Word;
          // 
          // DialogSelectSlot
          // 
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.ClientSize = new System.Drawing.Size(800, 696);
          this.Controls.Add(this.satelliteNumber);
          this.Controls.Add(this.satNumUp);
          this.Controls.Add(this.satNumDown);
          this.Controls.Add(this.satNumLabel);
          this.Controls.Add(this.satelliteButton);
          this.Controls.Add(this.satLabel);
          this.Controls.Add(this.hostButton);
          this.Controls.Add(this.hostLabel);
          this.Controls.Add(this.doNothingButton);
          this.Controls.Add(this.doNothingLabel);
          this.Location = new System.Drawing.Point(0, 0);
          this.Name = "DialogSelectSlot";
          this.Text = "DialogSelectSlot";
          this.Controls.SetChildIndex(this.messageLabel, 0);
          this.Controls.SetChildIndex(this.doNothingLabel, 0);
          this.Controls.SetChildIndex(this.doNothingButton, 0);
          this.Controls.SetChildIndex(this.hostLabel, 0);
          this.Controls.SetChildIndex(this.hostButton, 0);
          this.Controls.SetChildIndex(this.satLabel, 0);
          this.Controls.SetChildIndex(this.satelliteButton, 0);
          this.Controls.SetChildIndex(this.satNumLabel, 0);
          this.Controls.SetChildIndex(this.satNumDown, 0);
          this.Controls.SetChildIndex(this.satNumUp, 0);
          this.Controls.SetChildIndex(this.satelliteNumber, 0);
          this.ResumeLayout(false);

      }
      #endregion
    
      public DialogResult ShowDialog()
      {   
         // The displayed number is rewritten from satelliteIndex here, so a slot given to
         // SetSatellite that is not in the list is replaced by the last indexed value.
         ktgroup.Initialize();
         satelliteNumber.Text = satelliteNumbers[satelliteIndex].ToString();
         return base.ShowDialog();
      }

      private void FixSatEnableStatus()
      {
         bool avail = satelliteButton.Checked;         
         // With numbers {2, 5, 7}, index 1 enables both arrows; index 2 disables up, index 0
         // disables down; any other role disables both.
         satNumUp.Enabled = avail && satelliteIndex < (satelliteNumbers.Length - 1);
         satNumDown.Enabled = avail && satelliteIndex > 0;
      }

      private void ktgroup_SelectionChanged(object sender, EventArgs e)
      {
         FixSatEnableStatus();
      }

      public void SetDoNothing()
      {
         doNothingButton.Checked = true;
         // Host and satellite are disabled here, and nothing in this class re-enables satellite.
         hostButton.Enabled = false;
         satelliteButton.Enabled = false;
         FixSatEnableStatus();
      }

      public void SetHost()
      {
         hostButton.Checked = true;
         FixSatEnableStatus();
      }

      public void SetSatellite(int slot)
      {
         satelliteButton.Checked = true;
         satelliteNumber.Text = slot.ToString();
         // If slot is absent from the list, satelliteIndex keeps its previous value.
         for (int i = 0; i < satelliteNumbers.Length; i++)
         {
            if (satelliteNumbers[i] == slot)
            {
               satelliteIndex = i;
               break;
            }
         }
         FixSatEnableStatus();
      }

      public void SetAvailableSatelliteNumbers(int[] slots)
      {
         // A null or empty array is ignored and the previous list stays.
         if ((slots != null) && (slots.Length > 0))
         {
            satelliteNumbers = slots;
         }
      }

      public void SetAvailableHost(bool avail)
      {
         hostButton.Enabled = avail;
      }

      public int GetSatelliteNumber()
      {
         // Returns whatever number the label last showed.
         return int.Parse(satelliteNumber.Text);
      }

      public string GetKioskType()
      {
         if (doNothingButton.Checked)
         {
            return DoNothing;
         }
         // Any state other than do nothing or host reports "Satellite".
         return hostButton.Checked ? "Host" : "Satellite";
      }

      private void satNumUp_Click(object sender, EventArgs e)
      {
         // The index stays in range only because FixSatEnableStatus disables the arrow at each end
         // of the list.
         ++satelliteIndex;
         satelliteNumber.Text = satelliteNumbers[satelliteIndex].ToString();
         FixSatEnableStatus();
      }

      private void satNumDown_Click(object sender, EventArgs e)
      {
         --satelliteIndex;
         satelliteNumber.Text = satelliteNumbers[satelliteIndex].ToString();
         FixSatEnableStatus();
      }
	}
}
