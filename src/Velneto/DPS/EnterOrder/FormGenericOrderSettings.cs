/*
 * Shows order settings grouped under headers, each group's choices laid out as toggle buttons
 * three to a row inside a scroll box, with the row order mirrored for right-to-left languages. The
 * form keeps no settings state of its own: the controller reached through the base form's
 * Controller property supplies the title and the list, and is told about entering, re-entering,
 * toggle clicks, save and cancel. Each toggle's Tag holds the group header and the setting name
 * joined by a hyphen. A click splits that tag, passes both parts to the controller and rebuilds
 * the whole list from the controller's current data. The ViewMode attribute read in the
 * constructor picks the input source that is handed to the controller on every entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.CommonForms;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

using ShoppingCart = Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.DPS.EnterOrder
{

    public class FormGenericOrderSettings : FormDPSBase, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
    {
        /// <summary>
        /// Settings per row. RefreshView uses it both to work out how many rows a group needs and
        /// to find the first and last setting index of each row.
        /// </summary>
        private const int MAX_SELECTIONS_PER_LINE = 3;

        protected LoggingHelper _log;
        protected InputSource _inputsource;

        //---------------------------------------------------------------------
        /// <summary>
        /// Keep the designer happy
        /// </summary>
		private IContainer components = null;

        public FormGenericOrderSettings(ViewSettings viewSettings) : base(viewSettings)
        {
            // Any ViewMode value not listed in the switch below maps to InputSource.Unknown.
            string viewMode = viewSettings.Navigator.GetAttribute("ViewMode", "");
            _log = new LoggingHelper("FormGeneric Order Settings: " + viewMode);
            switch (viewMode)
            {
                case "Digital": _inputsource = InputSource.Digital; break;
                case "Archive": _inputsource = InputSource.PictureCD; break;
                case "BatchScan": _inputsource = InputSource.BatchScan; break;
                case "Film": _inputsource = InputSource.FilmScanner; break;
                case "FilmDrop": _inputsource = InputSource.FilmDrop; break;
                case "Network": _inputsource = InputSource.Internet; break;
                case "Project": _inputsource = InputSource.Project; break;
                default: _inputsource = InputSource.Unknown; break;
            }
            //the code that is executed on a refresh, or to create the form
            InitializeComponent();
        }//end of constructor

         /// <summary>
         /// _inputsource is not assigned here, so it keeps the enum's default value.
         /// </summary>
         public FormGenericOrderSettings()
        {
            _log = new LoggingHelper("FormGenericOrderSettings");
            InitializeComponent();
        }//end of constructor

        /// <summary>
        /// Every caller here uses this without a null check, so the form needs a controller that
        /// implements IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }

        public interface IController
        {
            string FormTitle { get; }
            List<SettingsListItem> SettingsList { get; }
            void EnteringForm(InputSource inputsource);
            void RenteringForm(InputSource inputsource);
            void ControlClicked(string header, string value);
            void CancelClicked();
            void SaveClicked();
        }

        /// <summary>
        /// EnteringForm runs first so the controller is prepared before FormTitle and, through
        /// RefreshView, SettingsList are read.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            MyController.EnteringForm(_inputsource);

            // Set up strings.
            lblTitle.DatabaseKey = MyController.FormTitle;

            base.ViewActivated();
            RefreshView();
        }

        public override void KioskViewReActivated()
        {
            MyController.RenteringForm(_inputsource);

            RefreshView();
        }

        /// <summary>
        /// Unlike the other transitions, this one neither notifies the controller nor rebuilds the
        /// list.
        /// </summary>
        public override void KioskViewSuspended()
        {
            base.KioskViewReActivated(); //if it's ok to reactivate, then it should be ok to suspend or close.
        }

        /// <summary>
        /// A rebuild lets labels resolve their database keys again and recomputes the right-to-left
        /// ordering.
        /// </summary>
        public void LanguageChanged()
        {
            RefreshView();
        }

        /// <summary>
        /// Rebuilds every row from the controller's list. An exception is logged and swallowed, so
        /// the scroll box keeps only the rows added before the failure.
        /// </summary>
        protected virtual void RefreshView()
        {
            try
            {
                // Set up string database keys for various controls.
                smoothScrollBox1.ImageKeyBackground = "FormOrderSettings.ScrollboxBG";
                // Clearing first keeps repeated refreshes from stacking duplicate rows; it also
                // drops the old buttons and their click handlers.
                smoothScrollBox1.RemoveAllRows();

                List<SettingsListItem> settingsList = MyController.SettingsList;
                for (int y = 0; y < settingsList.Count; y++)
                {
                    SettingsListItem item = (SettingsListItem)settingsList[y];
                    if (item != null)
                    {
                        int numrows = 1;
                        // Row count is the ceiling of Count / 3: 7 settings give 7 / 3 = 2 plus 1
                        // for the remainder, so 3 rows. Exactly 3 settings gives 1 row, and 0
                        // settings still gives 1 row holding only the header.
                        if (item.Settings.Count > MAX_SELECTIONS_PER_LINE)
                        {
                            numrows = item.Settings.Count / MAX_SELECTIONS_PER_LINE;
                            if (item.Settings.Count % MAX_SELECTIONS_PER_LINE > 0)
                            {
                                numrows++; //add one more for remainder.
                            }
                        }

                        List<ArrayList> lstRows = new List<ArrayList>();
                        for (int row = 0; row < numrows; row++)
                        {
                            ArrayList rows = new ArrayList();
                            // Every row gets a 227-wide leading label, so the setting columns line
                            // up across all rows of a group.
                            TransparentLabel lbl = new TransparentLabel();
                            lbl.Size = new Size(227, 40);
                            lbl.FontCategory = TextCategory.FormDataEntryField;
                            lbl.TextAlign = ContentAlignment.MiddleLeft;
                            if (row == 0)
                            {
                                lbl.DatabaseKey = item.Header; //only show the title in the first row for the category
                            }
                            else
                            {
                                lbl.DatabaseKey = null; //in other rows, make it a space
                                lbl.Text = " ";
                            }

                            // In left-to-right layout the header label starts the row; in
                            // right-to-left layout it is appended last instead.
                            if (!Languages.RightToLeft)
                            {
                                rows.Add(lbl);
                            }

                            //start of the settings
                            int startset = row * MAX_SELECTIONS_PER_LINE;
                            // Row 1 covers indices 3 to 5 before clamping.
                            int endset = startset + (MAX_SELECTIONS_PER_LINE - 1);

                            //make sure it doesn't go past the end of our list
                            if ((!Languages.RightToLeft) && (endset >= item.Settings.Count))
                            {
                                endset = (item.Settings.Count - 1);
                            }

                            for (int num = startset; num <= endset; num++)
                            {
                                //get our setting.  Note - Reverse order for right-to-left
                                Setting setting = null;

                                if (Languages.RightToLeft)
                                {
                                    // Right-to-left walks each row's indices backwards. With 7
                                    // settings, row 2 has startset 6, endset 8 and 7 - 6 = 1
                                    // remaining setting. For num 6 and 7, endset - num is 2 and 1,
                                    // both at least 1, so each becomes a spacer pair. For num 8 it
                                    // is 0, which reads index 0 + 6 = 6.
                                    if (endset - num >= (item.Settings.Count - MAX_SELECTIONS_PER_LINE * row))
                                    {
                                        TransparentLabel lblSpacer = new TransparentLabel();
                                        // The spacer widths 40 and 174 match the toggle button and
                                        // the name label, keeping the columns aligned.
                                        lblSpacer.Size = new Size(40, 40);
                                        lblSpacer.Text = "";
                                        rows.Add(lblSpacer);

                                        TransparentLabel lblSpacer2 = new TransparentLabel();
                                        lblSpacer2.Size = new Size(174, 40);
                                        lblSpacer2.Text = "";
                                        rows.Add(lblSpacer2);
                                        continue;
                                    }

                                    setting = item.Settings[(endset - num) + (MAX_SELECTIONS_PER_LINE * row)] as Setting;
                                }
                                else
                                {
                                    setting = item.Settings[num] as Setting;
                                }

                                // A null entry, or one that is not a Setting, is skipped with no
                                // placeholder, so that row ends up shorter.
                                if (setting != null)
                                {
                                    ImageToggleButton btnSetting = new ImageToggleButton();
                                    btnSetting.Size = new Size(40, 40);
                                    btnSetting.DatabaseKey = "CommonAdminForm.RadioButton";
                                    btnSetting.Checked = setting.Checked;
                                    btnSetting.Enabled = setting.Enabled;
                                    // checkbox_Click splits this tag at the first hyphen, so the
                                    // header must not contain a hyphen. The setting name may
                                    // contain one.
                                    btnSetting.Tag = item.Header + "-" + setting.Name;
                                    btnSetting.Click += new System.EventHandler(checkbox_Click);

                                    TransparentLabel lblName = new TransparentLabel();
                                    lblName.TextColorKey = "Text.Value";
                                    lblName.Size = new Size(174, 40);
                                    lblName.TextAlign = ContentAlignment.MiddleLeft;
                                    lblName.FontCategory = TextCategory.FormOrderSettingsOptionsAndSettings;
                                    lblName.DatabaseKey = setting.Name;

                                    if (!Languages.RightToLeft)
                                    {
                                        rows.Add(btnSetting);
                                        rows.Add(lblName);
                                    }
                                    else
                                    {
                                        rows.Add(lblName);
                                        rows.Add(btnSetting);
                                    }

                                }
                            }
                            if (Languages.RightToLeft)
                            {
                                rows.Add(lbl);
                            }

                            lstRows.Add(rows);
                        } //for (int row=0; row< numrows; row++)

                        //this is a last-in-first-out system so we have to
                        //go backwards through our rows to paint them correctly
                        for (int num2 = lstRows.Count - 1; num2 >= 0; num2--)
                        {
                            smoothScrollBox1.AddControls(lstRows[num2], y);
                        }
                    }
                }//foreach (SettingsListItem item in settingsList)
            }
            catch (System.Exception ex)
            {
                // The error is only logged, with the message and stack trace; nothing is shown to
                // the user.
                _log.LogErr("Exception caught trying to fill in order settings. " + ex.Message + ex.StackTrace);
            }
        }//private void RefreshView()

        /// <summary>
        /// Recovers the header and setting name from the Tag set in RefreshView and hands them to
        /// the controller. It then rebuilds the list so every button's Checked and Enabled state
        /// matches what the controller now holds, including settings that depend on the one
        /// clicked.
        /// </summary>
        protected virtual void checkbox_Click(object sender, System.EventArgs e)
        {
            Control control = sender as Control;
            if (control == null)
            {
                return;
            }
            string tag = control.Tag.ToString();
            string header = tag.Substring(0, tag.IndexOf("-"));
            string setting = tag.Substring(tag.IndexOf("-") + 1);
            MyController.ControlClicked(header, setting);
            RefreshView();
        }

        /// <summary>
        /// Save and Cancel only delegate to the controller; this form does not close or navigate
        /// itself.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            MyController.SaveClicked();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            MyController.CancelClicked();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            lblCancel = new TransparentLabel();
            btnCancel = new ImageButton();
            lblSave = new TransparentLabel();
            btnSave = new ImageButton();
            smoothScrollBox1 = new SmoothScrollBox();
            lblTitle = new TransparentLabel();
            lblSettings = new TransparentLabel();
            lblOptions = new TransparentLabel();
            SuspendLayout();
            // 
            // lblCancel
            // 
            lblCancel.DatabaseKey = "CommonForm.Button.Cancel";
            lblCancel.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblCancel.FontCategory = TextCategory.FormComboListItem;
            lblCancel.ForeColor = Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            lblCancel.IdentifierForControl = null;
            lblCancel.Location = new Point(724, 704);
            lblCancel.Name = "lblCancel";
            lblCancel.Size = new Size(100, 35);
            lblCancel.StaticContentControl = true;
            lblCancel.TabIndex = 93;
            lblCancel.Text = "Done";
            lblCancel.TextAlign = ContentAlignment.TopCenter;
            lblCancel.TextAlignLocked = false;
            lblCancel.TextColorKey = null;
            lblCancel.TextDatabaseKey = "CommonForm.Button.Cancel";
            lblCancel.TextFontCategory = TextCategory.FormComboListItem;
            lblCancel.TextMargin = 0;
            lblCancel.TextOpacity = 255;
            lblCancel.TextTrimming = StringTrimming.Word;
            lblCancel.TextUseParentText = true;
            lblCancel.Trimming = StringTrimming.Word;
            // 
            // btnCancel
            // 
            btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
            btnCancel.FontCategory = TextCategory.FormPopupFormButtonText;
            btnCancel.Hilighted = false;
            btnCancel.IdentifierForControl = null;
            btnCancel.Location = new Point(746, 645);
            btnCancel.Name = "btnCancel";
            btnCancel.SecureLogging = false;
            btnCancel.Size = new Size(56, 56);
            btnCancel.StaticContentControl = true;
            btnCancel.TabIndex = 92;
            btnCancel.Text = "Done";
            btnCancel.TextAlignLocked = false;
            btnCancel.TextColorKey = null;
            btnCancel.TextDatabaseKey = null;
            btnCancel.TextFontCategory = TextCategory.FormPopupFormButtonText;
            btnCancel.TextMargin = 0;
            btnCancel.TextOpacity = 255;
            btnCancel.TextTrimming = StringTrimming.Word;
            btnCancel.TextUseParentText = false;
            btnCancel.Trimming = StringTrimming.Word;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // lblSave
            // 
            lblSave.DatabaseKey = "CommonForm.Button.Save";
            lblSave.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSave.FontCategory = TextCategory.FormComboListItem;
            lblSave.ForeColor = Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            lblSave.IdentifierForControl = null;
            lblSave.Location = new Point(882, 717);
            lblSave.Name = "lblSave";
            lblSave.Size = new Size(122, 22);
            lblSave.StaticContentControl = true;
            lblSave.TabIndex = 91;
            lblSave.Text = "Done";
            lblSave.TextAlign = ContentAlignment.TopCenter;
            lblSave.TextAlignLocked = false;
            lblSave.TextColorKey = null;
            lblSave.TextDatabaseKey = "CommonForm.Button.Save";
            lblSave.TextFontCategory = TextCategory.FormComboListItem;
            lblSave.TextMargin = 0;
            lblSave.TextOpacity = 255;
            lblSave.TextTrimming = StringTrimming.Word;
            lblSave.TextUseParentText = true;
            lblSave.Trimming = StringTrimming.Word;
            // 
            // btnSave
            // 
            btnSave.DatabaseKey = "CommonForm.btnSave";
            btnSave.FontCategory = TextCategory.FormPopupFormButtonText;
            btnSave.Hilighted = false;
            btnSave.IdentifierForControl = null;
            btnSave.Location = new Point(903, 627);
            btnSave.Name = "btnSave";
            btnSave.SecureLogging = false;
            btnSave.Size = new Size(85, 85);
            btnSave.StaticContentControl = true;
            btnSave.TabIndex = 90;
            btnSave.Text = "Done";
            btnSave.TextAlignLocked = false;
            btnSave.TextColorKey = null;
            btnSave.TextDatabaseKey = null;
            btnSave.TextFontCategory = TextCategory.FormPopupFormButtonText;
            btnSave.TextMargin = 0;
            btnSave.TextOpacity = 255;
            btnSave.TextTrimming = StringTrimming.Word;
            btnSave.TextUseParentText = false;
            btnSave.Trimming = StringTrimming.Word;
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // smoothScrollBox1
            // 
            smoothScrollBox1.BorderAroundScrollList = 1;
            smoothScrollBox1.BorderBetweenControls = 10;
            smoothScrollBox1.BorderBetweenRows = 10;
            smoothScrollBox1.HideScrollBar = false;
            smoothScrollBox1.ImageKeyBackground = "FormOrderSettings.ScrollboxBG";
            smoothScrollBox1.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            smoothScrollBox1.ImageKeyDownButton = "CommonForm.btnScrollDown";
            smoothScrollBox1.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            smoothScrollBox1.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            smoothScrollBox1.ImageKeyUpButton = "CommonForm.btnScrollUp";
            smoothScrollBox1.Location = new Point(19, 138);
            smoothScrollBox1.Name = "smoothScrollBox1";
            smoothScrollBox1.NumberOfSelectedRow = -1;
            smoothScrollBox1.PauseLayoutRedrawing = false;
            smoothScrollBox1.ScrollingAmount = 1;
            smoothScrollBox1.ScrollingAppearance = ScrollBarType.None;
            smoothScrollBox1.ScrollingDirection = ScrollDirection.Vertical;
            smoothScrollBox1.ScrollingSpeed = 0;
            smoothScrollBox1.ScrollingSteps = 5;
            smoothScrollBox1.Size = new Size(986, 484);
            smoothScrollBox1.TabIndex = 94;
            smoothScrollBox1.UseDeselection = true;
            smoothScrollBox1.UseDividers = true;
            smoothScrollBox1.UseScrollWrap = false;
            smoothScrollBox1.UseSelectedRow = false;
            smoothScrollBox1.UseSelectionAlwaysVisible = false;
            smoothScrollBox1.UseSlideScrolling = false;
            smoothScrollBox1.UseSnapToGrid = true;
            smoothScrollBox1.UseTopRowAlwaysSelected = false;
            // 
            // lblTitle
            // 
            lblTitle.DatabaseKey = "FormOrderSettings.Film";
            lblTitle.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblTitle.FontCategory = TextCategory.SFDecoy;
            lblTitle.ForeColor = Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            lblTitle.IdentifierForControl = null;
            lblTitle.Location = new Point(12, 61);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(798, 32);
            lblTitle.StaticContentControl = true;
            lblTitle.TabIndex = 95;
            lblTitle.Text = "Done";
            lblTitle.TextAlign = ContentAlignment.BottomLeft;
            lblTitle.TextAlignLocked = false;
            lblTitle.TextColorKey = null;
            lblTitle.TextDatabaseKey = "FormOrderSettings.Film";
            lblTitle.TextFontCategory = TextCategory.SFDecoy;
            lblTitle.TextMargin = 0;
            lblTitle.TextOpacity = 255;
            lblTitle.TextTrimming = StringTrimming.Word;
            lblTitle.TextUseParentText = true;
            lblTitle.Trimming = StringTrimming.Word;
            // 
            // lblSettings
            // 
            lblSettings.DatabaseKey = "FormOrderSettings.Settings";
            lblSettings.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSettings.FontCategory = TextCategory.SFDecoy;
            lblSettings.ForeColor = Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            lblSettings.IdentifierForControl = null;
            lblSettings.Location = new Point(20, 96);
            lblSettings.Name = "lblSettings";
            lblSettings.Size = new Size(233, 40);
            lblSettings.StaticContentControl = true;
            lblSettings.TabIndex = 96;
            lblSettings.Text = "Done";
            lblSettings.TextAlign = ContentAlignment.BottomLeft;
            lblSettings.TextAlignLocked = false;
            lblSettings.TextColorKey = null;
            lblSettings.TextDatabaseKey = "FormOrderSettings.Settings";
            lblSettings.TextFontCategory = TextCategory.SFDecoy;
            lblSettings.TextMargin = 0;
            lblSettings.TextOpacity = 255;
            lblSettings.TextTrimming = StringTrimming.Word;
            lblSettings.TextUseParentText = true;
            lblSettings.Trimming = StringTrimming.Word;
            // 
            // lblOptions
            // 
            lblOptions.DatabaseKey = "FormOrderSettings.Options";
            lblOptions.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblOptions.FontCategory = TextCategory.SFDecoy;
            lblOptions.ForeColor = Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            lblOptions.IdentifierForControl = null;
            lblOptions.Location = new Point(259, 96);
            lblOptions.Name = "lblOptions";
            lblOptions.Size = new Size(581, 40);
            lblOptions.StaticContentControl = true;
            lblOptions.TabIndex = 97;
            lblOptions.Text = "Done";
            lblOptions.TextAlign = ContentAlignment.BottomLeft;
            lblOptions.TextAlignLocked = false;
            lblOptions.TextColorKey = null;
            lblOptions.TextDatabaseKey = "FormOrderSettings.Options";
            lblOptions.TextFontCategory = TextCategory.SFDecoy;
            lblOptions.TextMargin = 0;
            lblOptions.TextOpacity = 255;
            lblOptions.TextTrimming = StringTrimming.Word;
            lblOptions.TextUseParentText = true;
            lblOptions.Trimming = StringTrimming.Word;
            // 
            // FormGenericOrderSettings
            // 
            ClientSize = new Size(1024, 768);
            Controls.Add(lblOptions);
            Controls.Add(lblSettings);
            Controls.Add(lblTitle);
            Controls.Add(smoothScrollBox1);
            Controls.Add(lblCancel);
            Controls.Add(btnCancel);
            Controls.Add(lblSave);
            Controls.Add(btnSave);
            DoubleBuffered = true;
            Name = "FormGenericOrderSettings";
            Controls.SetChildIndex(btnSave, 0);
            Controls.SetChildIndex(lblSave, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(lblCancel, 0);
            Controls.SetChildIndex(smoothScrollBox1, 0);
            Controls.SetChildIndex(lblTitle, 0);
            Controls.SetChildIndex(lblSettings, 0);
            Controls.SetChildIndex(lblOptions, 0);
            ResumeLayout(false);
        }
        #endregion
        private TransparentLabel lblCancel;
        private ImageButton btnCancel;
        protected Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBox1;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTitle;
        protected TransparentLabel lblSettings;
        protected TransparentLabel lblOptions;
        protected ImageButton btnSave;
        protected TransparentLabel lblSave;
    }

    /// <summary>
    /// One group in the list. Header serves both as the first row's label database key and as the
    /// tag prefix. Settings is read as Setting objects.
    /// </summary>
    public class SettingsListItem
    {
        public string Header;
        public ArrayList Settings;
    }

    /// <summary>
    /// One toggleable choice. Name is both the label's database key and the tag suffix passed back
    /// to the controller on a click.
    /// </summary>
    public class Setting
    {
        public string Name;
        public string OtherName;
        public bool Checked;
        public Setting Depends;

        private bool _enabled = false;

        public Setting() {}
        /// <summary>
        /// Note the argument order: enabled comes before on, which sets Checked.
        /// </summary>
        public Setting(string name, string othername, bool enabled, bool on)
        {
            Name = name;
            OtherName = othername;
            Checked = on;
            _enabled = enabled;
        }

        public Setting(string name, string othername, bool enabled, bool on, Setting dependancy)
        {
            Name = name;
            OtherName = othername;
            Checked = on;
            _enabled = enabled;
            Depends = dependancy;
        }

        /// <summary>
        /// With no dependency the stored flag is returned. With a dependency, the stored flag is
        /// ignored and the result follows the dependency's Checked. For example, if Depends is
        /// unchecked, Enabled reads false even after being set to true.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if( Depends == null )
                {
                    return this._enabled;
                }
                if( Depends.Checked )
                {
                    return true;
                }
                return false;
            }
            set
            {
                // While Depends is set, a value stored here has no effect until Depends is
                // cleared.
                this._enabled = value;
            }
        }
    }
}
