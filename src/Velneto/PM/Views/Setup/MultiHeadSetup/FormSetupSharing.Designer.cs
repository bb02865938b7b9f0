namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    partial class FormSetupSharing
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pagingPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SetupPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.dest0Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.dest0Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest1Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.dest2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest2Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.dest3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest3Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.dest4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest4Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.dest5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest5Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.dest6Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest6Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.noDevicesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // nextBtn
            // 
            this.nextBtn.AutoClickEnabled = true;
            this.nextBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.nextBtn.Hilighted = false;
            this.nextBtn.IdentifierForControl = null;
            this.nextBtn.Location = new System.Drawing.Point(396, 699);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(76, 56);
            this.nextBtn.StaticContentControl = true;
            this.nextBtn.TabIndex = 10;
            this.nextBtn.Text = "nextBtn";
            this.nextBtn.TextAlignLocked = false;
            this.nextBtn.TextColorKey = null;
            this.nextBtn.TextDatabaseKey = null;
            this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.nextBtn.TextMargin = 0;
            this.nextBtn.TextOpacity = ((byte)(255));
            this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.TextUseParentText = false;
            this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.AutoClickEnabled = true;
            this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
            this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.previousBtn.Hilighted = false;
            this.previousBtn.IdentifierForControl = null;
            this.previousBtn.Location = new System.Drawing.Point(240, 699);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.Size = new System.Drawing.Size(76, 56);
            this.previousBtn.StaticContentControl = true;
            this.previousBtn.TabIndex = 9;
            this.previousBtn.Text = "previousBtn";
            this.previousBtn.TextAlignLocked = false;
            this.previousBtn.TextColorKey = null;
            this.previousBtn.TextDatabaseKey = null;
            this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.previousBtn.TextMargin = 0;
            this.previousBtn.TextOpacity = ((byte)(255));
            this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.TextUseParentText = false;
            this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
            // 
            // pagingPanel
            // 
            this.pagingPanel.DatabaseKey = "Setup.ShortArrowBar";
            this.pagingPanel.Location = new System.Drawing.Point(0, 693);
            this.pagingPanel.Name = "pagingPanel";
            this.pagingPanel.Size = new System.Drawing.Size(704, 68);
            this.pagingPanel.TabIndex = 8;
            // 
            // SetupPanel
            // 
            this.SetupPanel.DatabaseKey = "Setup.Panel";
            this.SetupPanel.Location = new System.Drawing.Point(0, 81);
            this.SetupPanel.Name = "SetupPanel";
            this.SetupPanel.Size = new System.Drawing.Size(704, 679);
            this.SetupPanel.TabIndex = 11;
            // 
            // dest0Toggle
            // 
            this.dest0Toggle.Checked = false;
            this.dest0Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest0Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest0Toggle.Hilighted = false;
            this.dest0Toggle.IdentifierForControl = null;
            this.dest0Toggle.Location = new System.Drawing.Point(37, 127);
            this.dest0Toggle.Name = "dest0Toggle";
            this.dest0Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest0Toggle.StaticContentControl = true;
            this.dest0Toggle.TabIndex = 12;
            this.dest0Toggle.Text = "option1TogBtn";
            this.dest0Toggle.TextAlignLocked = false;
            this.dest0Toggle.TextColorKey = null;
            this.dest0Toggle.TextDatabaseKey = null;
            this.dest0Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest0Toggle.TextMargin = 0;
            this.dest0Toggle.TextOpacity = ((byte)(255));
            this.dest0Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest0Toggle.TextUseParentText = false;
            this.dest0Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest0Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest0Label
            // 
            this.dest0Label.DatabaseKey = "option1Label";
            this.dest0Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest0Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest0Label.ForeColor = System.Drawing.Color.White;
            this.dest0Label.IdentifierForControl = null;
            this.dest0Label.Location = new System.Drawing.Point(111, 127);
            this.dest0Label.Name = "dest0Label";
            this.dest0Label.Size = new System.Drawing.Size(552, 52);
            this.dest0Label.StaticContentControl = true;
            this.dest0Label.TabIndex = 13;
            this.dest0Label.Text = "option1Label";
            this.dest0Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest0Label.TextAlignLocked = false;
            this.dest0Label.TextColorKey = null;
            this.dest0Label.TextDatabaseKey = "option1Label";
            this.dest0Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest0Label.TextMargin = 0;
            this.dest0Label.TextOpacity = ((byte)(255));
            this.dest0Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest0Label.TextUseParentText = true;
            this.dest0Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest1Label
            // 
            this.dest1Label.DatabaseKey = "option1Label";
            this.dest1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest1Label.ForeColor = System.Drawing.Color.White;
            this.dest1Label.IdentifierForControl = null;
            this.dest1Label.Location = new System.Drawing.Point(111, 207);
            this.dest1Label.Name = "dest1Label";
            this.dest1Label.Size = new System.Drawing.Size(552, 52);
            this.dest1Label.StaticContentControl = true;
            this.dest1Label.TabIndex = 15;
            this.dest1Label.Text = "option1Label";
            this.dest1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest1Label.TextAlignLocked = false;
            this.dest1Label.TextColorKey = null;
            this.dest1Label.TextDatabaseKey = "option1Label";
            this.dest1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest1Label.TextMargin = 0;
            this.dest1Label.TextOpacity = ((byte)(255));
            this.dest1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest1Label.TextUseParentText = true;
            this.dest1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest1Toggle
            // 
            this.dest1Toggle.Checked = false;
            this.dest1Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest1Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest1Toggle.Hilighted = false;
            this.dest1Toggle.IdentifierForControl = null;
            this.dest1Toggle.Location = new System.Drawing.Point(37, 207);
            this.dest1Toggle.Name = "dest1Toggle";
            this.dest1Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest1Toggle.StaticContentControl = true;
            this.dest1Toggle.TabIndex = 14;
            this.dest1Toggle.Text = "option1TogBtn";
            this.dest1Toggle.TextAlignLocked = false;
            this.dest1Toggle.TextColorKey = null;
            this.dest1Toggle.TextDatabaseKey = null;
            this.dest1Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest1Toggle.TextMargin = 0;
            this.dest1Toggle.TextOpacity = ((byte)(255));
            this.dest1Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest1Toggle.TextUseParentText = false;
            this.dest1Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest1Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest2Label
            // 
            this.dest2Label.DatabaseKey = "option1Label";
            this.dest2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest2Label.ForeColor = System.Drawing.Color.White;
            this.dest2Label.IdentifierForControl = null;
            this.dest2Label.Location = new System.Drawing.Point(111, 287);
            this.dest2Label.Name = "dest2Label";
            this.dest2Label.Size = new System.Drawing.Size(552, 52);
            this.dest2Label.StaticContentControl = true;
            this.dest2Label.TabIndex = 17;
            this.dest2Label.Text = "option1Label";
            this.dest2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest2Label.TextAlignLocked = false;
            this.dest2Label.TextColorKey = null;
            this.dest2Label.TextDatabaseKey = "option1Label";
            this.dest2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest2Label.TextMargin = 0;
            this.dest2Label.TextOpacity = ((byte)(255));
            this.dest2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest2Label.TextUseParentText = true;
            this.dest2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest2Toggle
            // 
            this.dest2Toggle.Checked = false;
            this.dest2Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest2Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest2Toggle.Hilighted = false;
            this.dest2Toggle.IdentifierForControl = null;
            this.dest2Toggle.Location = new System.Drawing.Point(37, 287);
            this.dest2Toggle.Name = "dest2Toggle";
            this.dest2Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest2Toggle.StaticContentControl = true;
            this.dest2Toggle.TabIndex = 16;
            this.dest2Toggle.Text = "option1TogBtn";
            this.dest2Toggle.TextAlignLocked = false;
            this.dest2Toggle.TextColorKey = null;
            this.dest2Toggle.TextDatabaseKey = null;
            this.dest2Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest2Toggle.TextMargin = 0;
            this.dest2Toggle.TextOpacity = ((byte)(255));
            this.dest2Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest2Toggle.TextUseParentText = false;
            this.dest2Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest2Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest3Label
            // 
            this.dest3Label.DatabaseKey = "option1Label";
            this.dest3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest3Label.ForeColor = System.Drawing.Color.White;
            this.dest3Label.IdentifierForControl = null;
            this.dest3Label.Location = new System.Drawing.Point(111, 367);
            this.dest3Label.Name = "dest3Label";
            this.dest3Label.Size = new System.Drawing.Size(552, 52);
            this.dest3Label.StaticContentControl = true;
            this.dest3Label.TabIndex = 19;
            this.dest3Label.Text = "option1Label";
            this.dest3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest3Label.TextAlignLocked = false;
            this.dest3Label.TextColorKey = null;
            this.dest3Label.TextDatabaseKey = "option1Label";
            this.dest3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest3Label.TextMargin = 0;
            this.dest3Label.TextOpacity = ((byte)(255));
            this.dest3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest3Label.TextUseParentText = true;
            this.dest3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest3Toggle
            // 
            this.dest3Toggle.Checked = false;
            this.dest3Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest3Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest3Toggle.Hilighted = false;
            this.dest3Toggle.IdentifierForControl = null;
            this.dest3Toggle.Location = new System.Drawing.Point(37, 367);
            this.dest3Toggle.Name = "dest3Toggle";
            this.dest3Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest3Toggle.StaticContentControl = true;
            this.dest3Toggle.TabIndex = 18;
            this.dest3Toggle.Text = "option1TogBtn";
            this.dest3Toggle.TextAlignLocked = false;
            this.dest3Toggle.TextColorKey = null;
            this.dest3Toggle.TextDatabaseKey = null;
            this.dest3Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest3Toggle.TextMargin = 0;
            this.dest3Toggle.TextOpacity = ((byte)(255));
            this.dest3Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest3Toggle.TextUseParentText = false;
            this.dest3Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest3Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest4Label
            // 
            this.dest4Label.DatabaseKey = "option1Label";
            this.dest4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest4Label.ForeColor = System.Drawing.Color.White;
            this.dest4Label.IdentifierForControl = null;
            this.dest4Label.Location = new System.Drawing.Point(111, 447);
            this.dest4Label.Name = "dest4Label";
            this.dest4Label.Size = new System.Drawing.Size(552, 52);
            this.dest4Label.StaticContentControl = true;
            this.dest4Label.TabIndex = 21;
            this.dest4Label.Text = "option1Label";
            this.dest4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest4Label.TextAlignLocked = false;
            this.dest4Label.TextColorKey = null;
            this.dest4Label.TextDatabaseKey = "option1Label";
            this.dest4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest4Label.TextMargin = 0;
            this.dest4Label.TextOpacity = ((byte)(255));
            this.dest4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest4Label.TextUseParentText = true;
            this.dest4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest4Toggle
            // 
            this.dest4Toggle.Checked = false;
            this.dest4Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest4Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest4Toggle.Hilighted = false;
            this.dest4Toggle.IdentifierForControl = null;
            this.dest4Toggle.Location = new System.Drawing.Point(37, 447);
            this.dest4Toggle.Name = "dest4Toggle";
            this.dest4Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest4Toggle.StaticContentControl = true;
            this.dest4Toggle.TabIndex = 20;
            this.dest4Toggle.Text = "option1TogBtn";
            this.dest4Toggle.TextAlignLocked = false;
            this.dest4Toggle.TextColorKey = null;
            this.dest4Toggle.TextDatabaseKey = null;
            this.dest4Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest4Toggle.TextMargin = 0;
            this.dest4Toggle.TextOpacity = ((byte)(255));
            this.dest4Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest4Toggle.TextUseParentText = false;
            this.dest4Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest4Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest5Label
            // 
            this.dest5Label.DatabaseKey = "option1Label";
            this.dest5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest5Label.ForeColor = System.Drawing.Color.White;
            this.dest5Label.IdentifierForControl = null;
            this.dest5Label.Location = new System.Drawing.Point(111, 527);
            this.dest5Label.Name = "dest5Label";
            this.dest5Label.Size = new System.Drawing.Size(552, 52);
            this.dest5Label.StaticContentControl = true;
            this.dest5Label.TabIndex = 23;
            this.dest5Label.Text = "option1Label";
            this.dest5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest5Label.TextAlignLocked = false;
            this.dest5Label.TextColorKey = null;
            this.dest5Label.TextDatabaseKey = "option1Label";
            this.dest5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest5Label.TextMargin = 0;
            this.dest5Label.TextOpacity = ((byte)(255));
            this.dest5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest5Label.TextUseParentText = true;
            this.dest5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest5Toggle
            // 
            this.dest5Toggle.Checked = false;
            this.dest5Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest5Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest5Toggle.Hilighted = false;
            this.dest5Toggle.IdentifierForControl = null;
            this.dest5Toggle.Location = new System.Drawing.Point(37, 527);
            this.dest5Toggle.Name = "dest5Toggle";
            this.dest5Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest5Toggle.StaticContentControl = true;
            this.dest5Toggle.TabIndex = 22;
            this.dest5Toggle.Text = "option1TogBtn";
            this.dest5Toggle.TextAlignLocked = false;
            this.dest5Toggle.TextColorKey = null;
            this.dest5Toggle.TextDatabaseKey = null;
            this.dest5Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest5Toggle.TextMargin = 0;
            this.dest5Toggle.TextOpacity = ((byte)(255));
            this.dest5Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest5Toggle.TextUseParentText = false;
            this.dest5Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest5Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest6Label
            // 
            this.dest6Label.DatabaseKey = "option1Label";
            this.dest6Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest6Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest6Label.ForeColor = System.Drawing.Color.White;
            this.dest6Label.IdentifierForControl = null;
            this.dest6Label.Location = new System.Drawing.Point(111, 607);
            this.dest6Label.Name = "dest6Label";
            this.dest6Label.Size = new System.Drawing.Size(552, 52);
            this.dest6Label.StaticContentControl = true;
            this.dest6Label.TabIndex = 25;
            this.dest6Label.Text = "option1Label";
            this.dest6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest6Label.TextAlignLocked = false;
            this.dest6Label.TextColorKey = null;
            this.dest6Label.TextDatabaseKey = "option1Label";
            this.dest6Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.dest6Label.TextMargin = 0;
            this.dest6Label.TextOpacity = ((byte)(255));
            this.dest6Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest6Label.TextUseParentText = true;
            this.dest6Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dest6Toggle
            // 
            this.dest6Toggle.Checked = false;
            this.dest6Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest6Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest6Toggle.Hilighted = false;
            this.dest6Toggle.IdentifierForControl = null;
            this.dest6Toggle.Location = new System.Drawing.Point(37, 607);
            this.dest6Toggle.Name = "dest6Toggle";
            this.dest6Toggle.Size = new System.Drawing.Size(55, 55);
            this.dest6Toggle.StaticContentControl = true;
            this.dest6Toggle.TabIndex = 24;
            this.dest6Toggle.Text = "option1TogBtn";
            this.dest6Toggle.TextAlignLocked = false;
            this.dest6Toggle.TextColorKey = null;
            this.dest6Toggle.TextDatabaseKey = null;
            this.dest6Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main1;
            this.dest6Toggle.TextMargin = 0;
            this.dest6Toggle.TextOpacity = ((byte)(255));
            this.dest6Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest6Toggle.TextUseParentText = false;
            this.dest6Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest6Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // noDevicesLabel
            // 
            this.noDevicesLabel.DatabaseKey = "FormSetupSharing.NoDevicesToShare";
            this.noDevicesLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.noDevicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.noDevicesLabel.ForeColor = System.Drawing.Color.White;
            this.noDevicesLabel.IdentifierForControl = null;
            this.noDevicesLabel.Location = new System.Drawing.Point(111, 130);
            this.noDevicesLabel.Name = "noDevicesLabel";
            this.noDevicesLabel.Size = new System.Drawing.Size(552, 132);
            this.noDevicesLabel.StaticContentControl = true;
            this.noDevicesLabel.TabIndex = 26;
            this.noDevicesLabel.Text = "option1Label";
            this.noDevicesLabel.TextAlignLocked = false;
            this.noDevicesLabel.TextColorKey = null;
            this.noDevicesLabel.TextDatabaseKey = "FormSetupSharing.NoDevicesToShare";
            this.noDevicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Main2;
            this.noDevicesLabel.TextMargin = 0;
            this.noDevicesLabel.TextOpacity = ((byte)(255));
            this.noDevicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.noDevicesLabel.TextUseParentText = true;
            this.noDevicesLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.noDevicesLabel.Visible = false;
            // 
            // FormSetupSharing
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.noDevicesLabel);
            this.Controls.Add(this.dest6Label);
            this.Controls.Add(this.dest6Toggle);
            this.Controls.Add(this.dest5Label);
            this.Controls.Add(this.dest5Toggle);
            this.Controls.Add(this.dest4Label);
            this.Controls.Add(this.dest4Toggle);
            this.Controls.Add(this.dest3Label);
            this.Controls.Add(this.dest3Toggle);
            this.Controls.Add(this.dest2Label);
            this.Controls.Add(this.dest2Toggle);
            this.Controls.Add(this.dest1Label);
            this.Controls.Add(this.dest1Toggle);
            this.Controls.Add(this.dest0Label);
            this.Controls.Add(this.dest0Toggle);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.previousBtn);
            this.Controls.Add(this.pagingPanel);
            this.Controls.Add(this.SetupPanel);
            this.MessageTextKey = "FormSetupSharing.Message";
            this.Name = "FormSetupSharing";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupSharing";
            this.Controls.SetChildIndex(this.SetupPanel, 0);
            this.Controls.SetChildIndex(this.pagingPanel, 0);
            this.Controls.SetChildIndex(this.previousBtn, 0);
            this.Controls.SetChildIndex(this.nextBtn, 0);
            this.Controls.SetChildIndex(this.dest0Toggle, 0);
            this.Controls.SetChildIndex(this.dest0Label, 0);
            this.Controls.SetChildIndex(this.dest1Toggle, 0);
            this.Controls.SetChildIndex(this.dest1Label, 0);
            this.Controls.SetChildIndex(this.dest2Toggle, 0);
            this.Controls.SetChildIndex(this.dest2Label, 0);
            this.Controls.SetChildIndex(this.dest3Toggle, 0);
            this.Controls.SetChildIndex(this.dest3Label, 0);
            this.Controls.SetChildIndex(this.dest4Toggle, 0);
            this.Controls.SetChildIndex(this.dest4Label, 0);
            this.Controls.SetChildIndex(this.dest5Toggle, 0);
            this.Controls.SetChildIndex(this.dest5Label, 0);
            this.Controls.SetChildIndex(this.dest6Toggle, 0);
            this.Controls.SetChildIndex(this.dest6Label, 0);
            this.Controls.SetChildIndex(this.noDevicesLabel, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
