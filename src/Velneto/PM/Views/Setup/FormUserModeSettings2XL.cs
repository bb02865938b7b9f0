/*
 * A settings screen where the user steps through user modes and setting categories with up/down
 * arrow buttons and sees the options for the chosen pair. The constructor loads the mode list and
 * a comma-separated category list. KioskViewActivated resets both selections, picks the
 * controller's current mode, drops categories that have no options, then fetches and shows the
 * first page. The ModeIndex and CategoryIndex setters push the new selection into the controller
 * at once. Each click handler changes an index, refreshes the arrows, refetches options and
 * redraws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    public class FormUserModeSettings2XL : Velneto.PM.CommonForms.FormOptionsXL
    {
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton downActiveUserModeButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton upActiveUserModeButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel modeTitleLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton downSettingsButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton upSettingsButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel settingsLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel settingsTitleLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel userModeLbl;
        private const string UserModeCfg = "UserModeDefinitions";
        private const string UserModesKey = "UserModes";
        /// <summary>
        /// The array order is the order the mode arrows step through.
        /// </summary>
        private UserModeDefinition[] _modes;
        private string[] _categoryList; // set from ViewSettings.customAttributes
        private string[] _fullCategoryList; // store original categories list
        /// <summary>
        /// These are only changed through ModeIndex and CategoryIndex, so the controller always
        /// holds the matching Mode and Category.
        /// </summary>
        private int _modeIndex;
        private int _categoryIndex;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel UsermodeBkr;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel SettingsBkr;

        private LoggingHelper _logger;

        public FormUserModeSettings2XL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _logger = new LoggingHelper("FormUserModeSettings2XL");
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            _modes = Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModes();
            // Split does not trim, so "A, B" yields "A" and " B" with a leading space.
            _fullCategoryList = viewSettings.CustomAttributes["Categories"].InnerText.Split(',');
        }

        public override void KioskViewActivated()
        {
            // The list is copied because activation replaces it with a filtered subset. Restoring
            // the full list each time lets categories skipped earlier be checked again.
            _categoryList = (string[])_fullCategoryList.Clone();

            // If no mode matches the controller's current mode, index 0 stays selected. An empty
            // mode list would throw here.
            ModeIndex = 0;
            // get current mode from personality and select that mode
            for (int i = 0; i < _modes.Length; ++i)
            {
                if (_modes[i].Name == MyController.CurrentUserMode)
                {
                    ModeIndex = i;
                    break;
                }
            }

            CategoryIndex = 0;

            base.KioskViewActivated();

            // now check to see if any of the options for any of the categories is empty.
            // if so, remove that category from the list (this is for features like OutputSize, etc.)
            List<string> nonEmptyCategories = new List<string>();
            // Options is read after Category is set, so the loop switches the controller to each
            // candidate in turn. It ends on the last candidate, which is why Category is set again
            // below.
            for (int index = 0; index < _categoryList.Length; ++index)
            {
                MyController.Category = _categoryList[index];
                if (MyController.Options.Length > 0)
                {
                    nonEmptyCategories.Add(_categoryList[index]);
                }
            }
            // The list is never null. On an empty list the method returns, leaving the full list
            // in place and no page shown.
            if (nonEmptyCategories == null || nonEmptyCategories.Count == 0)
            {
                Logger.LogErr("No nonEmptyCategories!");
                return;
            }

            _categoryList = nonEmptyCategories.ToArray();
            // CategoryIndex is still 0, so this selects the first non-empty category.
            MyController.Category = _categoryList[CategoryIndex];
            FetchOptions();

            ShowPage(0);
            UpdateScrollers();
        }

        #region Properties

        protected FormUserModeSettings2.IController MyController
        {
            get { return Controller as FormUserModeSettings2.IController; }
        }

        protected int ModeIndex
        {
            get { return _modeIndex; }
            // The value is not range-checked; disabling the arrows at the ends keeps it in bounds.
            set
            {
                _modeIndex = value;
                MyController.Mode = (_modes[_modeIndex].Name);
            }
        }

        protected int CategoryIndex
        {
            get { return _categoryIndex; }
            set
            {
                _categoryIndex = value;
                MyController.Category = (_categoryList[_categoryIndex]);
            }
        }

        #endregion Properties

        #region Helpers

        /// <summary>
        /// The arrows are disabled at each end of their list. For example, with 3 modes, index 0
        /// disables up and index 2 disables down.
        /// </summary>
        protected void UpdateScrollers()
        {
	        userModeLbl.TextDatabaseKey = _modes[ModeIndex].DatabaseKey;
	        upActiveUserModeButton.Enabled = ModeIndex > 0;
	        downActiveUserModeButton.Enabled = ModeIndex < _modes.Length - 1;

	        settingsLbl.TextDatabaseKey = Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetCategory(_categoryList[CategoryIndex]).DatabaseKey;
	        upSettingsButton.Enabled = CategoryIndex > 0;
	        downSettingsButton.Enabled = CategoryIndex < _categoryList.Length - 1;
        }
        #endregion Helpers

        private void InitializeComponent()
		{
            this.downActiveUserModeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.upActiveUserModeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.modeTitleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.downSettingsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.upSettingsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.settingsLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.settingsTitleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.userModeLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.UsermodeBkr = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SettingsBkr = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // downActiveUserModeButton
            // 
            this.downActiveUserModeButton.AutoClickEnabled = true;
            this.downActiveUserModeButton.DatabaseKey = "Common.SmallArrowDown";
            this.downActiveUserModeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.downActiveUserModeButton.Hilighted = false;
            this.downActiveUserModeButton.IdentifierForControl = null;
            this.downActiveUserModeButton.Location = new System.Drawing.Point(284, 157);
            this.downActiveUserModeButton.Name = "downActiveUserModeButton";
            this.downActiveUserModeButton.SecureLogging = false;
            this.downActiveUserModeButton.Size = new System.Drawing.Size(55, 46);
            this.downActiveUserModeButton.StaticContentControl = true;
            this.downActiveUserModeButton.TabIndex = 12;
            this.downActiveUserModeButton.Text = "downActiveUserModeButton";
            this.downActiveUserModeButton.TextAlignLocked = false;
            this.downActiveUserModeButton.TextColorKey = null;
            this.downActiveUserModeButton.TextDatabaseKey = null;
            this.downActiveUserModeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.downActiveUserModeButton.TextMargin = 0;
            this.downActiveUserModeButton.TextOpacity = ((byte)(255));
            this.downActiveUserModeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downActiveUserModeButton.TextUseParentText = false;
            this.downActiveUserModeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downActiveUserModeButton.Click += new System.EventHandler(this.downActiveUserModeButton_Click);
            // 
            // upActiveUserModeButton
            // 
            this.upActiveUserModeButton.AutoClickEnabled = true;
            this.upActiveUserModeButton.DatabaseKey = "Common.SmallArrowUp";
            this.upActiveUserModeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.upActiveUserModeButton.Hilighted = false;
            this.upActiveUserModeButton.IdentifierForControl = null;
            this.upActiveUserModeButton.Location = new System.Drawing.Point(284, 105);
            this.upActiveUserModeButton.Name = "upActiveUserModeButton";
            this.upActiveUserModeButton.SecureLogging = false;
            this.upActiveUserModeButton.Size = new System.Drawing.Size(55, 46);
            this.upActiveUserModeButton.StaticContentControl = true;
            this.upActiveUserModeButton.TabIndex = 13;
            this.upActiveUserModeButton.Text = "upActiveUserModeButton";
            this.upActiveUserModeButton.TextAlignLocked = false;
            this.upActiveUserModeButton.TextColorKey = null;
            this.upActiveUserModeButton.TextDatabaseKey = null;
            this.upActiveUserModeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.upActiveUserModeButton.TextMargin = 0;
            this.upActiveUserModeButton.TextOpacity = ((byte)(255));
            this.upActiveUserModeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upActiveUserModeButton.TextUseParentText = false;
            this.upActiveUserModeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upActiveUserModeButton.Click += new System.EventHandler(this.upActiveUserModeButton_Click);
            // 
            // modeTitleLabel
            // 
            this.modeTitleLabel.DatabaseKey = "Setup.UserMode";
            this.modeTitleLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.modeTitleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.modeTitleLabel.ForeColor = System.Drawing.Color.White;
            this.modeTitleLabel.IdentifierForControl = null;
            this.modeTitleLabel.Location = new System.Drawing.Point(38, 102);
            this.modeTitleLabel.Name = "modeTitleLabel";
            this.modeTitleLabel.Size = new System.Drawing.Size(215, 32);
            this.modeTitleLabel.StaticContentControl = true;
            this.modeTitleLabel.TabIndex = 8;
            this.modeTitleLabel.Text = "modeTitleLabel";
            this.modeTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.modeTitleLabel.TextAlignLocked = false;
            this.modeTitleLabel.TextColorKey = null;
            this.modeTitleLabel.TextDatabaseKey = "Setup.UserMode";
            this.modeTitleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.modeTitleLabel.TextMargin = 0;
            this.modeTitleLabel.TextOpacity = ((byte)(255));
            this.modeTitleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.modeTitleLabel.TextUseParentText = true;
            this.modeTitleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // downSettingsButton
            // 
            this.downSettingsButton.AutoClickEnabled = true;
            this.downSettingsButton.DatabaseKey = "Common.SmallArrowDown";
            this.downSettingsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.downSettingsButton.Hilighted = false;
            this.downSettingsButton.IdentifierForControl = null;
            this.downSettingsButton.Location = new System.Drawing.Point(721, 156);
            this.downSettingsButton.Name = "downSettingsButton";
            this.downSettingsButton.SecureLogging = false;
            this.downSettingsButton.Size = new System.Drawing.Size(55, 46);
            this.downSettingsButton.StaticContentControl = true;
            this.downSettingsButton.TabIndex = 14;
            this.downSettingsButton.Text = "downSettingsButton";
            this.downSettingsButton.TextAlignLocked = false;
            this.downSettingsButton.TextColorKey = null;
            this.downSettingsButton.TextDatabaseKey = null;
            this.downSettingsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.downSettingsButton.TextMargin = 0;
            this.downSettingsButton.TextOpacity = ((byte)(255));
            this.downSettingsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downSettingsButton.TextUseParentText = false;
            this.downSettingsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downSettingsButton.Click += new System.EventHandler(this.downSettingsButton_Click);
            // 
            // upSettingsButton
            // 
            this.upSettingsButton.AutoClickEnabled = true;
            this.upSettingsButton.DatabaseKey = "Common.SmallArrowUp";
            this.upSettingsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.upSettingsButton.Hilighted = false;
            this.upSettingsButton.IdentifierForControl = null;
            this.upSettingsButton.Location = new System.Drawing.Point(721, 104);
            this.upSettingsButton.Name = "upSettingsButton";
            this.upSettingsButton.SecureLogging = false;
            this.upSettingsButton.Size = new System.Drawing.Size(55, 46);
            this.upSettingsButton.StaticContentControl = true;
            this.upSettingsButton.TabIndex = 15;
            this.upSettingsButton.Text = "upSettingsButton";
            this.upSettingsButton.TextAlignLocked = false;
            this.upSettingsButton.TextColorKey = null;
            this.upSettingsButton.TextDatabaseKey = null;
            this.upSettingsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.upSettingsButton.TextMargin = 0;
            this.upSettingsButton.TextOpacity = ((byte)(255));
            this.upSettingsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upSettingsButton.TextUseParentText = false;
            this.upSettingsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upSettingsButton.Click += new System.EventHandler(this.upSettingsButton_Click);
            // 
            // settingsLbl
            // 
            this.settingsLbl.DatabaseKey = "settingsLbl";
            this.settingsLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.settingsLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.settingsLbl.ForeColor = System.Drawing.Color.White;
            this.settingsLbl.IdentifierForControl = null;
            this.settingsLbl.Location = new System.Drawing.Point(499, 135);
            this.settingsLbl.Name = "settingsLbl";
            this.settingsLbl.Size = new System.Drawing.Size(198, 43);
            this.settingsLbl.StaticContentControl = true;
            this.settingsLbl.TabIndex = 10;
            this.settingsLbl.Text = "settingsLbl";
            this.settingsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.settingsLbl.TextAlignLocked = false;
            this.settingsLbl.TextColorKey = null;
            this.settingsLbl.TextDatabaseKey = "settingsLbl";
            this.settingsLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.settingsLbl.TextMargin = 0;
            this.settingsLbl.TextOpacity = ((byte)(255));
            this.settingsLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.settingsLbl.TextUseParentText = true;
            this.settingsLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // settingsTitleLabel
            // 
            this.settingsTitleLabel.DatabaseKey = "FormUserModeSettings.Settings";
            this.settingsTitleLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.settingsTitleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.settingsTitleLabel.ForeColor = System.Drawing.Color.White;
            this.settingsTitleLabel.IdentifierForControl = null;
            this.settingsTitleLabel.Location = new System.Drawing.Point(482, 102);
            this.settingsTitleLabel.Name = "settingsTitleLabel";
            this.settingsTitleLabel.Size = new System.Drawing.Size(215, 32);
            this.settingsTitleLabel.StaticContentControl = true;
            this.settingsTitleLabel.TabIndex = 9;
            this.settingsTitleLabel.Text = "settingsTitleLabel";
            this.settingsTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.settingsTitleLabel.TextAlignLocked = false;
            this.settingsTitleLabel.TextColorKey = null;
            this.settingsTitleLabel.TextDatabaseKey = "FormUserModeSettings.Settings";
            this.settingsTitleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.settingsTitleLabel.TextMargin = 0;
            this.settingsTitleLabel.TextOpacity = ((byte)(255));
            this.settingsTitleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.settingsTitleLabel.TextUseParentText = true;
            this.settingsTitleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // userModeLbl
            // 
            this.userModeLbl.DatabaseKey = "userModeLbl";
            this.userModeLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.userModeLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.userModeLbl.ForeColor = System.Drawing.Color.White;
            this.userModeLbl.IdentifierForControl = null;
            this.userModeLbl.Location = new System.Drawing.Point(54, 135);
            this.userModeLbl.Name = "userModeLbl";
            this.userModeLbl.Size = new System.Drawing.Size(202, 43);
            this.userModeLbl.StaticContentControl = true;
            this.userModeLbl.TabIndex = 11;
            this.userModeLbl.Text = "userModeLbl";
            this.userModeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.userModeLbl.TextAlignLocked = false;
            this.userModeLbl.TextColorKey = null;
            this.userModeLbl.TextDatabaseKey = "userModeLbl";
            this.userModeLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PageHead;
            this.userModeLbl.TextMargin = 0;
            this.userModeLbl.TextOpacity = ((byte)(255));
            this.userModeLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.userModeLbl.TextUseParentText = true;
            this.userModeLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // UsermodeBkr
            // 
            this.UsermodeBkr.DatabaseKey = "Pricing.FieldMedBNotSelected";
            this.UsermodeBkr.Location = new System.Drawing.Point(49, 135);
            this.UsermodeBkr.Name = "UsermodeBkr";
            this.UsermodeBkr.Size = new System.Drawing.Size(218, 43);
            this.UsermodeBkr.TabIndex = 16;
            // 
            // SettingsBkr
            // 
            this.SettingsBkr.DatabaseKey = "Pricing.FieldMedBNotSelected";
            this.SettingsBkr.Location = new System.Drawing.Point(494, 135);
            this.SettingsBkr.Name = "SettingsBkr";
            this.SettingsBkr.Size = new System.Drawing.Size(218, 43);
            this.SettingsBkr.TabIndex = 17;
            // 
            // FormUserModeSettings2XL
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.settingsLbl);
            this.Controls.Add(this.SettingsBkr);
            this.Controls.Add(this.userModeLbl);
            this.Controls.Add(this.UsermodeBkr);
            this.Controls.Add(this.downActiveUserModeButton);
            this.Controls.Add(this.upActiveUserModeButton);
            this.Controls.Add(this.modeTitleLabel);
            this.Controls.Add(this.downSettingsButton);
            this.Controls.Add(this.upSettingsButton);
            this.Controls.Add(this.settingsTitleLabel);
            this.Name = "FormUserModeSettings2XL";
            this.Controls.SetChildIndex(this.settingsTitleLabel, 0);
            this.Controls.SetChildIndex(this.upSettingsButton, 0);
            this.Controls.SetChildIndex(this.downSettingsButton, 0);
            this.Controls.SetChildIndex(this.modeTitleLabel, 0);
            this.Controls.SetChildIndex(this.upActiveUserModeButton, 0);
            this.Controls.SetChildIndex(this.downActiveUserModeButton, 0);
            this.Controls.SetChildIndex(this.UsermodeBkr, 0);
            this.Controls.SetChildIndex(this.userModeLbl, 0);
            this.Controls.SetChildIndex(this.SettingsBkr, 0);
            this.Controls.SetChildIndex(this.settingsLbl, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The index changes first so the controller holds the new mode before options are fetched.
        /// A mode change keeps the current page.
        /// </summary>
        private void upActiveUserModeButton_Click(object sender, System.EventArgs e)
        {
            --ModeIndex;
            UpdateScrollers();
            FetchOptions();
            ShowPage(CurrentPage);
        }

        private void downActiveUserModeButton_Click(object sender, System.EventArgs e)
        {
            ++ModeIndex;
            UpdateScrollers();
            FetchOptions();
            ShowPage(CurrentPage);
        }

        /// <summary>
        /// Unlike the mode handlers, a category change goes back to page 0 before redrawing.
        /// </summary>
        private void upSettingsButton_Click(object sender, System.EventArgs e)
        {
            --CategoryIndex;
            UpdateScrollers();
            FetchOptions();
            CurrentPage = 0;
            ShowPage(CurrentPage);
        }

        private void downSettingsButton_Click(object sender, System.EventArgs e)
        {
            ++CategoryIndex;
            UpdateScrollers();
            FetchOptions();
            CurrentPage = 0;
            ShowPage(CurrentPage);
        }
    }
}
