/*
 * A kiosk setup screen that lets an operator pick a user mode and a settings category, then shows
 * that category's settings as a checked list ticked according to the chosen mode. On activation it
 * fills both up-down lists from the controller, selects the saved mode and the first category,
 * loads the checklist, and only then sets the initialized flag. Each later mode or category change
 * first writes the current ticks against the mode still held in _displayedMode, then reloads the
 * list. The action button saves the ticks and stores the displayed mode as the current user mode.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupUserModes : KioskFormBase,IKioskActionSettings,IKioskViewTransition
    {
        private CheckedListBox checkedListBox1;
        private DomainUpDown UserModeUpDown;
        private DomainUpDown categoryUpDown;
        private System.ComponentModel.IContainer components;

        private UserModeCategory[] _categories;
        private UserModeDefinition[] _modes;
        private UserModeSetting[] _settings;
        /// <summary>
        /// Mode whose settings the checklist currently shows; it trails the up-down selection until
        /// the change handler has saved, so ticks are written under the mode they were edited for.
        /// </summary>
        private UserModeDefinition _displayedMode;
        /// <summary>
        /// Stays false until KioskViewActivated finishes, so SelectedItemChanged events raised
        /// while the lists are filled and first selected neither save nor reload against unset
        /// fields.
        /// </summary>
        private bool _initialized = false;

        private IMediaSupport _mm = MediaSupport.Instance;

		public FormSetupUserModes(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
		}

        private FormSetupUserModesController MyController
        {
            get { return (FormSetupUserModesController)this.Controller; }
        }

	
		#region Class Overrides
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.UserModeUpDown = new System.Windows.Forms.DomainUpDown();
			this.categoryUpDown = new System.Windows.Forms.DomainUpDown();
			this.SuspendLayout();
			checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkedListBox1.Location = new System.Drawing.Point(80, 208);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(512, 508);
			this.checkedListBox1.TabIndex = 4;
			this.checkedListBox1.ThreeDCheckBoxes = true;
			// 
			// UserModeUpDown
			// 
			this.UserModeUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.UserModeUpDown.Location = new System.Drawing.Point(248, 112);
			this.UserModeUpDown.Name = "UserModeUpDown";
			this.UserModeUpDown.Size = new System.Drawing.Size(344, 29);
			this.UserModeUpDown.TabIndex = 5;
			this.UserModeUpDown.SelectedItemChanged += new System.EventHandler(this.UserModeUpDown_SelectedItemChanged);
			// 
			// categoryUpDown
			// 
			this.categoryUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.categoryUpDown.Location = new System.Drawing.Point(248, 152);
			this.categoryUpDown.Name = "categoryUpDown";
			this.categoryUpDown.Size = new System.Drawing.Size(344, 29);
			this.categoryUpDown.TabIndex = 6;
			this.categoryUpDown.SelectedItemChanged += new System.EventHandler(this.categoryUpDown_SelectedItemChanged);
			// 
			// FormSetupUserModes
			// 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.categoryUpDown);
			this.Controls.Add(this.UserModeUpDown);
			this.Controls.Add(this.checkedListBox1);
			this.Labels.AddRange(new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel[] {
							new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel("User Mode", "ICE_USER_MODE_SETTINGS_MSG", new System.Drawing.Point(100, 120), new System.Drawing.Size(150, 65), new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold), Velneto.RetailPlatform.Media.TextCategory.Plain, System.Drawing.Color.White, System.Drawing.ContentAlignment.TopRight, true, "UserModeLabel"),
							new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel("Settings", "ICE_SETTINGS_GRP_TITLE", new System.Drawing.Point(100, 160), new System.Drawing.Size(150, 65), new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold), Velneto.RetailPlatform.Media.TextCategory.Plain, System.Drawing.Color.White, System.Drawing.ContentAlignment.TopRight, true, "CategoryLabel")});
			this.Name = "FormSetupUserModes";
			this.Controls.SetChildIndex(this.checkedListBox1, 0);
			this.Controls.SetChildIndex(this.UserModeUpDown, 0);
			this.Controls.SetChildIndex(this.categoryUpDown, 0);
			this.ResumeLayout(false);

		}
		#endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return true; }
        }

        
        public string ActionGraphicKey
        {
            get
            {
                return "ICE_SAVE";
            }
            
        }

        public string ActionTextKey
        {
            get { return "ICE_SAVE"; }
        }

        #endregion

        public override void HandleAction()
        {
            SaveSettingChanges();
            // Runs after SaveSettingChanges, so the ticks are already written under the mode being
            // stored as current; a false result only shows a message and the base action still
            // runs.
            bool res = _displayedMode.SaveAsCurrentUserMode();
            if (!res)
            {
                MessageBox.Show("Error setting user mode"); //This is throw away devtools code so don't bother with resources
            }
            base.HandleAction();
        }

        protected override bool VerifyStartOver()
        {
            return true;
        }

        public void KioskViewActivated()
        {
            _modes = MyController.GetUserModeList();
            UserModeUpDown.Items.Clear();
            foreach (UserModeDefinition mode in _modes)
            {
                // The display text is looked up from the media text store by DatabaseKey before
                // the item is added.
                mode.Text = _mm.GetTextString(mode.DatabaseKey);
                UserModeUpDown.Items.Add(mode);
            }
            SelectCurrentUserMode();


            _categories = MyController.GetUserModeCategoryList();
            categoryUpDown.Items.Clear();
            foreach (UserModeCategory category in _categories)
            {
                category.Text = _mm.GetTextString(category.DatabaseKey);
                categoryUpDown.Items.Add(category);
            }
            // Always starts on the first category; with an empty category array this indexing
            // throws.
            categoryUpDown.SelectedItem = _categories[0];

            LoadUserModeSettings();
            _initialized = true;
        }

        private void SelectCurrentUserMode()
        {
            // The saved mode is matched by Name using case-sensitive string Equals; with no match
            // it falls back to the first mode, and an empty mode array makes that fallback throw.
            string currentMode = MyController.GetCurrentlySavedUserMode();
            foreach (UserModeDefinition mode in _modes)
            {
                if (mode.Name.Equals(currentMode))
                {
                    UserModeUpDown.SelectedItem = mode;
                    _displayedMode = mode;
                    return; // nicer than a flag
                }
            }
            UserModeUpDown.SelectedItem = _modes[0]; //default 1st.  Should never get here
            _displayedMode = _modes[0];
        }

        private void LoadUserModeSettings()
        {
            string modeName = _displayedMode.Name;
            string catName = ((UserModeCategory)categoryUpDown.SelectedItem).Name;
            _settings = MyController.GetUserModesForCategory(catName);
            
            checkedListBox1.Items.Clear();
            foreach (UserModeSetting setting in _settings)
            {
                setting.Text = _mm.GetTextString(setting.DatabaseKey);
                // The check state comes from IsEnabled for the displayed mode, so the same
                // category shows different ticks for different modes.
                checkedListBox1.Items.Add(setting, setting.IsEnabled(modeName));
            }
        }

        private void categoryUpDown_SelectedItemChanged(object sender, EventArgs e)
        {
            if (!_initialized)
                return;
            // Saves first because LoadUserModeSettings clears the list and would drop unsaved
            // ticks.
            SaveSettingChanges();
            LoadUserModeSettings();
        }

        private void UserModeUpDown_SelectedItemChanged(object sender, EventArgs e)
        {
            if (!_initialized)
                return;
            SaveSettingChanges();
            // Switched only after saving, so the ticks just edited go to the previously shown
            // mode, not the newly selected one.
            _displayedMode = (UserModeDefinition)UserModeUpDown.SelectedItem;
            LoadUserModeSettings();
        }

        private void SaveSettingChanges()
        {
            bool res = true;
            string modeName = _displayedMode.Name;
            // Only items whose tick differs from IsEnabled are written; for example, three items
            // with one toggled give one SetEnabled call, and any false result clears res, which
            // shows a single message after the loop.
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                UserModeSetting setting = checkedListBox1.Items[i] as UserModeSetting;
                bool currentEnabled = setting.IsEnabled(modeName);
                bool checkedEnabled = checkedListBox1.GetItemChecked(i);
                
                if (currentEnabled != checkedEnabled)
                {
                    res &= setting.SetEnabled(modeName, checkedEnabled);
                }
                                
            }
            if (!res)
            {
                MessageBox.Show("Error saving settings; some changes may have been lost");
            }
        }
    }
}
