namespace Velneto.PM.Views.Selection
{
    partial class FormSelectContact
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._contactList = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this._selectedName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._selectedNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._myPhotos = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._contactsPhotos = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._myPhotosLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._contactsPhotosLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // _contactList
            // 
            this._contactList.AllowDeselection = true;
            this._contactList.AllowScrollWrap = false;
            this._contactList.AllowSlideScrolling = true;
            this._contactList.BackgroundImageKey = null;
            this._contactList.BorderAroundScrollList = 0;
            this._contactList.BorderBetweenControls = 0;
            this._contactList.BorderBetweenRows = 0;
            this._contactList.BorderSize = 0;
            this._contactList.DownButtonImageKey = "";
            this._contactList.EnhanceSlideScrollingControl = 0;
            this._contactList.HideScrollBar = false;
            this._contactList.HorizontalBuffer = 0;
            this._contactList.ImageKeyBackground = null;
            this._contactList.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this._contactList.ImageKeyDownButton = "";
            this._contactList.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this._contactList.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this._contactList.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this._contactList.ImageKeyUpButton = "";
            this._contactList.LeftMargin = 0;
            this._contactList.Location = new System.Drawing.Point(16, 294);
            this._contactList.Name = "_contactList";
            this._contactList.NumberOfSelectedRow = -1;
            this._contactList.PauseLayoutRedrawing = false;
            this._contactList.PauseUpdating = false;
            this._contactList.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this._contactList.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this._contactList.ScrollingAmount = 9;
            this._contactList.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this._contactList.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this._contactList.ScrollingSpeed = 30;
            this._contactList.ScrollingSteps = 5;
            this._contactList.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this._contactList.SelectedRow = -1;
            this._contactList.SelectionAlwaysVisible = false;
            this._contactList.ShowSelectedRow = false;
            this._contactList.Size = new System.Drawing.Size(665, 450);
            this._contactList.TabIndex = 9;
            this._contactList.TopMargin = 0;
            this._contactList.TopRowAlwaysSelected = false;
            this._contactList.UpButtonImageKey = "";
            this._contactList.UseDeselection = true;
            this._contactList.UseDividers = false;
            this._contactList.UseScrollWrap = false;
            this._contactList.UseSelectedRow = false;
            this._contactList.UseSelectionAlwaysVisible = false;
            this._contactList.UseSlideScrolling = true;
            this._contactList.UseSnapToGrid = true;
            this._contactList.UseTopRowAlwaysSelected = false;
            this._contactList.UseVerticalDivider = false;
            this._contactList.VerticalBuffer = 0;
            this._contactList.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // _selectedName
            // 
            this._selectedName.DatabaseKey = null;
            this._selectedName.Font = new System.Drawing.Font("Arial", 10F);
            this._selectedName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FILT;
            this._selectedName.ForeColor = System.Drawing.Color.White;
            this._selectedName.IdentifierForControl = null;
            this._selectedName.Location = new System.Drawing.Point(253, 239);
            this._selectedName.Name = "_selectedName";
            this._selectedName.Size = new System.Drawing.Size(454, 45);
            this._selectedName.StaticContentControl = true;
            this._selectedName.TabIndex = 11;
            this._selectedName.Text = "label";
            this._selectedName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._selectedName.TextAlignLocked = false;
            this._selectedName.TextColorKey = null;
            this._selectedName.TextDatabaseKey = null;
            this._selectedName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FILT;
            this._selectedName.TextMargin = 0;
            this._selectedName.TextOpacity = 255;
            this._selectedName.TextTrimming = System.Drawing.StringTrimming.Word;
            this._selectedName.TextUseParentText = true;
            this._selectedName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _selectedNameLabel
            // 
            this._selectedNameLabel.DatabaseKey = "FormSelectContact.SelectedContact";
            this._selectedNameLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._selectedNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FILT;
            this._selectedNameLabel.ForeColor = System.Drawing.Color.White;
            this._selectedNameLabel.IdentifierForControl = null;
            this._selectedNameLabel.Location = new System.Drawing.Point(17, 239);
            this._selectedNameLabel.Name = "_selectedNameLabel";
            this._selectedNameLabel.Size = new System.Drawing.Size(233, 45);
            this._selectedNameLabel.StaticContentControl = true;
            this._selectedNameLabel.TabIndex = 10;
            this._selectedNameLabel.Text = "label";
            this._selectedNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._selectedNameLabel.TextAlignLocked = false;
            this._selectedNameLabel.TextColorKey = null;
            this._selectedNameLabel.TextDatabaseKey = "FormSelectContact.SelectedContact";
            this._selectedNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FILT;
            this._selectedNameLabel.TextMargin = 0;
            this._selectedNameLabel.TextOpacity = 255;
            this._selectedNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._selectedNameLabel.TextUseParentText = true;
            this._selectedNameLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _myPhotos
            // 
            this._myPhotos.Checked = false;
            this._myPhotos.DatabaseKey = "Common.Radio";
            this._myPhotos.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UNKNOWN;
            this._myPhotos.Hilighted = false;
            this._myPhotos.IdentifierForControl = null;
            this._myPhotos.Location = new System.Drawing.Point(16, 95);
            this._myPhotos.Name = "_myPhotos";
            this._myPhotos.SecureLogging = false;
            this._myPhotos.Size = new System.Drawing.Size(62, 62);
            this._myPhotos.StaticContentControl = true;
            this._myPhotos.TabIndex = 81;
            this._myPhotos.Text = null;
            this._myPhotos.TextAlignLocked = false;
            this._myPhotos.TextColorKey = null;
            this._myPhotos.TextDatabaseKey = null;
            this._myPhotos.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UNKNOWN;
            this._myPhotos.TextMargin = 0;
            this._myPhotos.TextOpacity = 255;
            this._myPhotos.TextTrimming = System.Drawing.StringTrimming.Word;
            this._myPhotos.TextUseParentText = false;
            this._myPhotos.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _contactsPhotos
            // 
            this._contactsPhotos.Checked = false;
            this._contactsPhotos.DatabaseKey = "Common.Radio";
            this._contactsPhotos.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UNKNOWN;
            this._contactsPhotos.Hilighted = false;
            this._contactsPhotos.IdentifierForControl = null;
            this._contactsPhotos.Location = new System.Drawing.Point(16, 162);
            this._contactsPhotos.Name = "_contactsPhotos";
            this._contactsPhotos.SecureLogging = false;
            this._contactsPhotos.Size = new System.Drawing.Size(62, 62);
            this._contactsPhotos.StaticContentControl = true;
            this._contactsPhotos.TabIndex = 83;
            this._contactsPhotos.Text = null;
            this._contactsPhotos.TextAlignLocked = false;
            this._contactsPhotos.TextColorKey = null;
            this._contactsPhotos.TextDatabaseKey = null;
            this._contactsPhotos.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UNKNOWN;
            this._contactsPhotos.TextMargin = 0;
            this._contactsPhotos.TextOpacity = 255;
            this._contactsPhotos.TextTrimming = System.Drawing.StringTrimming.Word;
            this._contactsPhotos.TextUseParentText = false;
            this._contactsPhotos.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _myPhotosLabel
            // 
            this._myPhotosLabel.DatabaseKey = "FormSelectContact.MyPhotos";
            this._myPhotosLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._myPhotosLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SETTING;
            this._myPhotosLabel.ForeColor = System.Drawing.Color.White;
            this._myPhotosLabel.IdentifierForControl = null;
            this._myPhotosLabel.Location = new System.Drawing.Point(84, 95);
            this._myPhotosLabel.Name = "_myPhotosLabel";
            this._myPhotosLabel.Size = new System.Drawing.Size(617, 62);
            this._myPhotosLabel.StaticContentControl = true;
            this._myPhotosLabel.TabIndex = 82;
            this._myPhotosLabel.Text = "label";
            this._myPhotosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._myPhotosLabel.TextAlignLocked = false;
            this._myPhotosLabel.TextColorKey = null;
            this._myPhotosLabel.TextDatabaseKey = "FormSelectContact.MyPhotos";
            this._myPhotosLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SETTING;
            this._myPhotosLabel.TextMargin = 0;
            this._myPhotosLabel.TextOpacity = 255;
            this._myPhotosLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._myPhotosLabel.TextUseParentText = true;
            this._myPhotosLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _contactsPhotosLabel
            // 
            this._contactsPhotosLabel.DatabaseKey = "FormSelectContact.SelectFromContacts";
            this._contactsPhotosLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._contactsPhotosLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SETTING;
            this._contactsPhotosLabel.ForeColor = System.Drawing.Color.White;
            this._contactsPhotosLabel.IdentifierForControl = null;
            this._contactsPhotosLabel.Location = new System.Drawing.Point(84, 162);
            this._contactsPhotosLabel.Name = "_contactsPhotosLabel";
            this._contactsPhotosLabel.Size = new System.Drawing.Size(617, 62);
            this._contactsPhotosLabel.StaticContentControl = true;
            this._contactsPhotosLabel.TabIndex = 84;
            this._contactsPhotosLabel.Text = "label";
            this._contactsPhotosLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._contactsPhotosLabel.TextAlignLocked = false;
            this._contactsPhotosLabel.TextColorKey = null;
            this._contactsPhotosLabel.TextDatabaseKey = "FormSelectContact.SelectFromContacts";
            this._contactsPhotosLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SETTING;
            this._contactsPhotosLabel.TextMargin = 0;
            this._contactsPhotosLabel.TextOpacity = 255;
            this._contactsPhotosLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._contactsPhotosLabel.TextUseParentText = true;
            this._contactsPhotosLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSelectContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._contactsPhotosLabel);
            this.Controls.Add(this._contactsPhotos);
            this.Controls.Add(this._myPhotosLabel);
            this.Controls.Add(this._myPhotos);
            this.Controls.Add(this._selectedName);
            this.Controls.Add(this._selectedNameLabel);
            this.Controls.Add(this._contactList);
            this.Name = "FormSelectContact";
            this.Text = "FormSelectContact";
            this.Controls.SetChildIndex(this._contactList, 0);
            this.Controls.SetChildIndex(this._selectedNameLabel, 0);
            this.Controls.SetChildIndex(this._selectedName, 0);
            this.Controls.SetChildIndex(this._myPhotos, 0);
            this.Controls.SetChildIndex(this._myPhotosLabel, 0);
            this.Controls.SetChildIndex(this._contactsPhotos, 0);
            this.Controls.SetChildIndex(this._contactsPhotosLabel, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox _contactList;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _selectedNameLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _selectedName;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _myPhotos;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _contactsPhotos;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _myPhotosLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _contactsPhotosLabel;
    }
}
