/*
 * Shows a kiosk setup page where the user picks which settings groups to save or load, fourteen
 * check buttons to a page. On activation the controller supplies the group names, and groupTracker
 * holds one selected flag per group that survives paging. LoadSettingsPage copies the slice for
 * pageIndex onto the buttons, and refreshPageButtons updates the arrows and the range label. In
 * load mode, selecting a group runs it through the controller's validation, which may show a
 * dialog and refuse the selection. HandleAction sends the flags to the controller, and
 * ShowStatusDialog reports the returned XML, rebooting the system after a load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.AppObjects;

using System.Xml;

using static Velneto.PM.Views.Setup.FormGenericSaveLoadSetupInfo;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Generic form that displays groups of information (in pages)
    /// found in the .xml settings files.
    /// 
    /// The information is contained within the GroupTree and GroupEntry
    /// structures, the GroupTree contains GroupEntry's which represent
    /// the group (pages) you can save or load and ONLY have information 
    /// (title, displayed text) but do NOT contain any values (properties),
    /// other than what is necessary to format the UI.
    /// 
    /// Each GroupEntry (or group) can contain sub groups of themselves,
    /// some of the groups can store the local options that the user wants
    /// to store or restore. The values for these groups are located in the
    /// EPX Database, or .xml file for display.
    /// </summary>
    public class FormGenericSaveLoadSetupInfoXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        #region constants
        /// <summary>
        /// Must equal the length of settingButtons, because LoadSettingsPage indexes that array
        /// from 0 to this value minus one on every call.
        /// </summary>
        private static readonly int SETTINGS_PER_PAGE = 14;

        #endregion

        #region members

        /// <summary>
        /// Uses an "as" cast, so it yields null if the base form's Controller does not implement
        /// IController; every method below dereferences it without a check.
        /// </summary>
        private IController MyController { get { return this.Controller as IController; } }
        /// <summary>
        /// Group names returned by the controller on activation; the position of a name here is the
        /// same index used in groupTracker.
        /// </summary>
        private string[] settingsGroups;
        /// <summary>
        /// One selection flag per entry in settingsGroups, allocated on activation and kept across
        /// page changes so selections on other pages are not lost.
        /// </summary>
        private bool[] groupTracker;
        /// <summary>
        /// Zero-based page number; the first group shown on a page is settingsGroups[pageIndex *
        /// SETTINGS_PER_PAGE].
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// Backing value for ActionVisible, recomputed by refreshActionButton whenever any
        /// selection changes.
        /// </summary>
        private bool mShowActionButton;

        private BorderPanel pagingPanel;
        private TransparentLabel noneAvailLabel;
        private ImageButtonWithLabel setting1TogBtn;
        private ImageButtonWithLabel setting2TogBtn;
        private ImageButtonWithLabel setting3TogBtn;
        private ImageButtonWithLabel setting4TogBtn;
        private ImageButtonWithLabel setting5TogBtn;
        private ImageButtonWithLabel setting6TogBtn;
        private ImageButtonWithLabel setting7TogBtn;
        private ImageButtonWithLabel setting8TogBtn;
        private ImageButtonWithLabel setting9TogBtn;
        private ImageButtonWithLabel setting10TogBtn;
        private ImageButtonWithLabel setting11TogBtn;
        private ImageButtonWithLabel setting12TogBtn;
        private ImageButtonWithLabel setting13TogBtn;
        private ImageButtonWithLabel setting14TogBtn;
        private ImageButtonWithLabel selectAllBtn;
        private ImageButtonWithLabel deselectAllBtn;
        private ImageButtonWithLabel personalityBtn;
        private ImageButton previousBtn;
        private ImageButton nextBtn;
        private TransparentLabel pageInfoLabel;

        /// <summary>
        /// Maps a position on the page (0 to 13) to its button, so the click handlers and
        /// LoadSettingsPage can address buttons by offset.
        /// </summary>
        private ImageButtonWithLabel[] settingButtons;
        /// <summary>
        /// Kept so KioskViewActivated can hand the same view settings to the controller each time
        /// the view is shown.
        /// </summary>
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewsettings;

        /// <summary>
        /// Source of every localized string and substitution used in dialogs and in the page range
        /// label.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        protected string _mode;
        #endregion methods

        #region Constructor
        public FormGenericSaveLoadSetupInfoXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Must run before settingButtons is built, because the button fields are still null
            // until InitializeComponent creates them.
            InitializeComponent();
            _viewsettings = viewSettings;
            settingButtons = new ImageButtonWithLabel[] { setting1TogBtn, setting2TogBtn, setting3TogBtn, setting4TogBtn, setting5TogBtn, 
                                                          setting6TogBtn, setting7TogBtn, setting8TogBtn, setting9TogBtn, setting10TogBtn,
                                                          setting11TogBtn, setting12TogBtn, setting13TogBtn, setting14TogBtn};
            


        }

        #endregion Constructor

        #region Methods

        #region IKioskActionSetting
        /// <summary>
        /// Read by the surrounding kiosk container to decide whether to show the action button;
        /// refreshActionButton keeps it true only while at least one group is selected.
        /// </summary>
        public bool ActionVisible
        {
            get { return mShowActionButton; }
            set { mShowActionButton = value; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            // Lets the controller choose the button caption, so the same form can present a save
            // action or a load action.
            get { return MyController.GetActionTextKey(); }
        }

        #endregion IKioskActionSetting

        #region Event Handlers

        /// <summary>
        /// Scrolls the window to the preceding page.
        /// </summary>
        private void previousBtn_Click(object sender, EventArgs e)
        {
            // No range check happens here; refreshPageButtons disables this arrow on page 0, which
            // keeps pageIndex from going negative.
            pageIndex--;
            LoadSettingsPage();
        }


        /// <summary>
        /// Scrolls the window to the next page.
        /// </summary>
        private void nextBtn_Click(object sender, EventArgs e)
        {
            // Likewise unchecked; refreshPageButtons disables this arrow on the last page.
            pageIndex++;
            LoadSettingsPage();
        }

        /// <summary>
        /// Toggles all of the buttons on the current page so that they are 
        /// checked.
        /// </summary>
        private void selectAllBtn_Click(object sender, EventArgs e)
        {
            // SetAllGroups sets the flag for every group on every page, not only the visible one,
            // and LoadSettingsPage then redraws the buttons from the updated flags.
            SetAllGroups(true);
            LoadSettingsPage();
        }

        /// <summary>
        /// Toggles all of the buttons on the current page so that they are 
        /// not checked.
        /// </summary>
        private void deselectAllBtn_Click(object sender, EventArgs e)
        {
            SetAllGroups(false);
            LoadSettingsPage();
        }

        /// <summary>
        /// Toggles the personalities only setting on and off.
        /// </summary>
        private void personalityBtn_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the value of the internal storage of which buttons are
        /// clicked and which are not. Unless we are in save mode, we need
        /// to validate and disable a group when selected so we do not allow
        /// something that will cause a problem when we load. We will not
        /// allow the user to load a setting that contains a Delivery Setting
        /// and a Delivery Method that does not support that setting.
        /// </summary>
        /// <param name="check">True if the button should be toggled check else FALSE</param>
        /// <param name="offset">The offset of the array at which to refer to the storage</param>
        private void setDataValue(bool check, int offset)
        {
            // Converts the button position to the group index, e.g. page 1, third button (offset
            // 2) gives 1 * 14 + 2 = 16.
            int trackerIndex = (pageIndex * SETTINGS_PER_PAGE) + offset;

            // If we are in save mode no need to do any validation
            // that we are loading a property that is not supported
            // since we are not loading.
            if (MyController.IsSaveInEffect)
            {
                // The toggle button has already flipped its own Checked state on the click, so
                // only the flag needs recording.
                this.groupTracker[trackerIndex] = check;
            }
            else
            {
                // If we are selecting the group, validate it
                // against what the system supports, if it is
                // no, then do not allow it to be loaded.
                if (check)
                {
                    // ValidateGroup may show a dialog; a refused group turns a check into false,
                    // while an unchecking click is never validated.
                    check = this.ValidateGroup(trackerIndex);
                }
                
                // Set the group value to what we want now.
                this.groupTracker[trackerIndex] = check;

                // Set the button to be checked or not based
                // upon what the user wants and what the group
                // state is.
                this.settingButtons[offset].Checked = check;
            }

            // Determine whether or not we should display the
            // action button, to load or save their settings.
            refreshActionButton();
        }

        /// <summary>
        /// Event handler for the onClick events from the Setting buttons
        /// </summary>
        private void setting1TogBtn_Click(object sender, EventArgs e)
        {
            // Each handler passes the button's own Checked state and its fixed position in
            // settingButtons; the cast is needed to read Checked through the toggle button type.
            setDataValue(((ImageToggleButton)setting1TogBtn).Checked, 0);
        }
        private void setting2TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting2TogBtn).Checked, 1);
        }
        private void setting3TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting3TogBtn).Checked, 2);
        }
        private void setting4TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting4TogBtn).Checked, 3);
        }
        private void setting5TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting5TogBtn).Checked, 4);
        }
        private void setting6TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting6TogBtn).Checked, 5);
        }
        private void setting7TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting7TogBtn).Checked, 6);
        }
        private void setting8TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting8TogBtn).Checked, 7);
        }
        private void setting9TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting9TogBtn).Checked, 8);
        }
        private void setting10TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting10TogBtn).Checked, 9);
        }
        private void setting11TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting11TogBtn).Checked, 10);
        }
        private void setting12TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting12TogBtn).Checked, 11);
        }
        private void setting13TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting13TogBtn).Checked, 12);
        }
        private void setting14TogBtn_Click(object sender, EventArgs e)
        {
            setDataValue(((ImageToggleButton)setting14TogBtn).Checked, 13);
        }

    #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Initializes the scroll position to the first page.
        /// </summary>
        private void initialization()
        {
            // Called on each activation, so the view always reopens on the first page.
            pageIndex = 0;
        }

        /// <summary>
        /// Checks to see if there are any groups checked. If so then the
        /// Action button needs to be visible, if not then the Action button
        /// needs to be hidden.
        /// </summary>
        private void refreshActionButton()
        {
            bool actionVisible = false;
            // Stops at the first set flag; with every flag false the action button is hidden.
            for (int i = 0; i < this.groupTracker.Length; i++)
            {
                if (this.groupTracker[i])
                {
                    actionVisible = true;
                    break;
                }
            }

            this.mShowActionButton = actionVisible;
            // Called after mShowActionButton is updated, so the container sees the new
            // ActionVisible value when it reconfigures.
            this.ConfigureContainerGuiElements();
        }

        /// <summary>
        /// Goes through each of the groups that are currently selected and validates
        /// them against the system, if they are unable to be selected, then it is
        /// truly invalid.
        /// </summary>
        private void ValidateAllGroups()
        {
            // Used after Select All in load mode; each selected group is checked in turn, so
            // several dialogs may appear in sequence, and any refused group is cleared.
            for (int i = 0; i < groupTracker.Length; i++)
            {
                if (groupTracker[i]) 
                { 
                    groupTracker[i] = ValidateGroup(i); 
                }
            }
        }

        /// <summary>
        /// Determines whether or not a particular group is able to be selected. It not then
        /// display an error dialog indicating that this will invalidate the current settings.
        /// </summary>
        /// <param name="index">The index in settingsGroups to check</param>
        /// <returns>TRUE if the group can be selected, false if not</returns>
        private bool ValidateGroup(int index)
        {
            // Starts true so that a NoError result, or any result other than NotLoadable or
            // Loadable, accepts the group without showing the dialog.
            bool returnValue = true;
            SaveLoadSettingsMgr.Verification test = SaveLoadSettingsMgr.Verification.NoError;
            string groupToValidate = this.settingsGroups[index];

            test = this.MyController.ValidateGroup(groupToValidate);
            if(test != SaveLoadSettingsMgr.Verification.NoError)
            {
                // The controller maps the internal group name to a text key, which is then
                // localized and substituted into the message.
                string[] groupName = new string[] { _mm.GetTextString(this.MyController.GetUIName(groupToValidate)) };
                KioskMessageBoxXL loadDialog = new KioskMessageBoxXL();
                loadDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                if (test == SaveLoadSettingsMgr.Verification.NotLoadable)
                {
                    loadDialog.MessageText = _mm.GetTextStringSubst("FormGenericSaveLoadSetupInfo.ErrorDialog.NotLoadable", groupName);
                    loadDialog.LabelDatabaseKeys = "Common.OK";
                    loadDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                    loadDialog.ShowDialog();
                    // NotLoadable offers only OK, and the group is always refused.
                    returnValue = false;
                }
                else if (test == SaveLoadSettingsMgr.Verification.Loadable)
                {
                    loadDialog.MessageText = _mm.GetTextStringSubst("FormGenericSaveLoadSetupInfo.ErrorDialog.Loadable", groupName);
                    loadDialog.LabelDatabaseKeys = "Common.Yes,Common.No";
                    loadDialog.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.Cancel";
                    loadDialog.ShowDialog();
                    // Loadable asks a yes/no question; button 0 (Yes) keeps the selection, and any
                    // other button refuses it.
                    if (loadDialog.ButtonPressed == 0)
                    {
                        returnValue = true;
                    }
                    else
                    {
                        returnValue = false;
                    }
                }
                // The dialog is created before the branches, so it is disposed even when neither
                // branch showed it.
                loadDialog.Dispose();
                loadDialog = null;
            }

            return returnValue;
        }

        #region IKioskViewTransition

        public void KioskViewActivated()
        {
            // Reset the page to the first page
            initialization();
            // The view settings are given to the controller before EnteringForm, then the working
            // folder is cleared before the group list is requested.
            this.MyController.vs = this._viewsettings;
            this.MyController.EnteringForm();
            this.MyController.ClearWorkingFolder();

            // Get the list of groups that are located on
            // this paticular page of the UI
            settingsGroups = MyController.GetAvailableSettingsGroups();

            // Initialize the structure that stores the 
            // groups that the user has selected from none
            // to selected.
            if (settingsGroups != null && settingsGroups.Length != 0)
            {
                // Only allocated when groups exist; with none, groupTracker keeps whatever it held
                // before, and SetAllGroups skips null.
                groupTracker = new bool[settingsGroups.Length];
            }
            // Set all of the selection states to unselected to 
            // make our lives easier.
            SetAllGroups(false);

            // Configure the touch screen with the UI specifics
            // and then load the settings for the page.
            MessageTextKey = MyController.GetMessageTextKey();
            // MessageTextKey is set first so the page text and the buttons are configured together
            // on this first load.
            LoadSettingsPage();

            // Unlike the other parts, the personalities button is loaded here
            // based upon what the controller reports for the current view.
            if (MyController.ShowLoadPersonalityButton())
            {
                this.personalityBtn.Visible = true;
                // When shown, the personality option starts checked on every activation; its
                // Checked state is passed to the controller by HandleAction.
                this.personalityBtn.Checked = true;
            }
            else
            {
                this.personalityBtn.Visible = false;
            }
        }
        #endregion

        /// <summary>
        /// Sets all of the settings groups to the value passed in
        /// </summary>
        /// <param name="val">The value to set the internal storage</param>
        private void SetAllGroups(bool val)
        {
            if (groupTracker != null)
            {
                for (int i = 0; i < groupTracker.Length; i++)
                {
                    // All flags are set first; in load mode a true value is then validated group
                    // by group, so some may end up cleared.
                    groupTracker[i] = val;
                }

                // If we are in save mode we do NOT need to validate
                // the group, otherwise we need to.
                if (!MyController.IsSaveInEffect)
                {
                    if(val)
                    { this.ValidateAllGroups(); }
                    
                }

                // Determine whether or not we should display the
                // action button, to load or save their settings.
                refreshActionButton();
            }
        }

        /// <summary>
        /// Used to load the local settings on the form which affect
        /// whether or not the group is able to be selected. It hides
        /// the settings toggle buttons which do not apply for the number 
        /// of groups that are to be displayed. Finally, checks to see if the
        /// page buttons should be enabled.
        /// </summary>
        private void LoadSettingsPage()
        {
            int index = 0;

            // Hide all of the buttons first off, so wet only
            // need to show the relevant ones.
            for (int i = 0; i < SETTINGS_PER_PAGE; i++)
            {
                // All fourteen buttons are hidden first, so a short last page leaves the unused
                // positions invisible.
                this.settingButtons[i].Visible = false;
            }

            // If we have any groups recorded, lets go
            if (settingsGroups != null && settingsGroups.Length != 0)
            {
                // Find the number of buttons to display (no more than
                // the number of groups).
                if (pageIndex == settingsGroups.Length / SETTINGS_PER_PAGE)
                {
                    // On the last page only the remainder is shown, e.g. 20 groups: page 20 / 14 =
                    // 1 shows 20 % 14 = 6 buttons, and page 0 shows 14.
                    index = settingsGroups.Length % SETTINGS_PER_PAGE;
                }
                else
                {
                    index = SETTINGS_PER_PAGE;
                }

                for (int i = 0; i < index; i++)
                {
                    this.noneAvailLabel.Visible = false;
                    // Offset for the correct values from the settings
                    // file to use on this page.
                    int offset = (pageIndex * SETTINGS_PER_PAGE) + i;
                    
                    // Set the state of this button to be the same as
                    // what the user had specified before (toggles through
                    // loading and saving sessions)
                    this.settingButtons[i].Checked = this.groupTracker[offset];
                    
                    // Display the button, just cause...
                    this.settingButtons[i].Visible = true;
                    
                    // Access the settings file to load up the 
                    // title and display text
                    this.settingButtons[i].TextDatabaseKey =
                        MyController.GetUIName(this.settingsGroups[offset]);
                }
            }
            else
            {
                // Shown only when the controller returned no groups; the controller supplies the
                // text key for this message.
                this.noneAvailLabel.Visible = true;
                this.noneAvailLabel.TextDatabaseKey =
                    MyController.GetNoneAvailableKey();
            }
            refreshPageButtons();
        }

        /// <summary>
        /// Completeley disables or completely enables the left and right buttons
        /// so that we move back and forth between the pages.
        /// </summary>
        private void refreshPageButtons()
        {
            int pageCount = 0;
            if (settingsGroups != null && settingsGroups.Length != 0)
            {
                // The zero-based index of the last page: 20 groups gives (20 - 1) / 14 = 1, and
                // exactly 14 gives 0, so a full page adds no empty page.
                pageCount = (settingsGroups.Length - 1) / SETTINGS_PER_PAGE;
                if (pageIndex >= 0 && pageIndex <= pageCount)
                {
                    if (pageIndex == 0)
                    {
                        this.previousBtn.Enabled = false;
                    }
                    else
                    {
                        this.previousBtn.Enabled = true;
                    }

                    if (pageIndex == pageCount)
                    {
                        this.nextBtn.Enabled = false;
                    }
                    else
                    {
                        this.nextBtn.Enabled = true;
                    }
                }
            } 
           
            // A single page, or no groups at all, hides the arrows and the range label entirely.
            if (pageCount == 0)
            {
                this.previousBtn.Visible = false;
                this.nextBtn.Visible = false;
                this.pageInfoLabel.Visible = false;
            }
            else
            {
                StringBuilder buffer = new StringBuilder();
                int startIndex;
                int endIndex;

                startIndex = pageIndex * SETTINGS_PER_PAGE + 1;
                if (pageIndex == pageCount)
                {
                    // The last page ends at the total, e.g. 20 groups on page 1 reads 15 to 20 of
                    // 20; earlier pages end at start + 13.
                    endIndex = settingsGroups.Length;
                }
                else
                {
                    endIndex = startIndex + SETTINGS_PER_PAGE - 1;
                }

                buffer.Append(startIndex);
                // All strings must come from the MediaSupport class.
                buffer.Append(" " + _mm.GetTextString("Common.To") + " ");
                buffer.Append(endIndex);
                buffer.Append(" " + _mm.GetTextString("Common.Of") + " ");
                buffer.Append(settingsGroups.Length.ToString());
                pageInfoLabel.Text = buffer.ToString();
            }            
        }
        #endregion
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout; the toggle buttons form two columns of seven at x 20 and x 370, 75 px
        /// apart, in the same order as settingButtons.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagingPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.noneAvailLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.setting1TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting2TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting3TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting4TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting5TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting6TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting7TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting8TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting9TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting10TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting11TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting12TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting13TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.setting14TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.selectAllBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.deselectAllBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.personalityBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pageInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // pagingPanel
            // 
            this.pagingPanel.DatabaseKey = "Setup.ShortArrowBar";
            this.pagingPanel.Location = new System.Drawing.Point(15, 700);
            this.pagingPanel.Name = "pagingPanel";
            this.pagingPanel.Size = new System.Drawing.Size(690, 60);
            this.pagingPanel.TabIndex = 2;
            this.pagingPanel.TabStop = false;
            // 
            // noneAvailLabel
            // 
            this.noneAvailLabel.DatabaseKey = null;
            this.noneAvailLabel.Font = new System.Drawing.Font("Arial", 14F);
            this.noneAvailLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(0));
            this.noneAvailLabel.ForeColor = System.Drawing.Color.Black;
            this.noneAvailLabel.IdentifierForControl = null;
            this.noneAvailLabel.Location = new System.Drawing.Point(160, 300);
            this.noneAvailLabel.Name = "noneAvailLabel";
            this.noneAvailLabel.Size = new System.Drawing.Size(400, 100);
            this.noneAvailLabel.StaticContentControl = true;
            this.noneAvailLabel.TabIndex = 13;
            this.noneAvailLabel.Text = "noneAvailable";
            this.noneAvailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.noneAvailLabel.TextAlignLocked = false;
            this.noneAvailLabel.TextColorKey = null;
            this.noneAvailLabel.TextDatabaseKey = null;
            this.noneAvailLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(0));
            this.noneAvailLabel.TextMargin = 0;
            this.noneAvailLabel.TextOpacity = 255;
            this.noneAvailLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.noneAvailLabel.TextUseParentText = true;
            this.noneAvailLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // setting1TogBtn
            // 
            this.setting1TogBtn.ButtonClickTogglesHighlight = true;
            this.setting1TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting1TogBtn.Checked = true;
            this.setting1TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting1TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting1TogBtn.Hilighted = true;
            this.setting1TogBtn.IdentifierForControl = null;
            this.setting1TogBtn.Location = new System.Drawing.Point(20, 100);
            this.setting1TogBtn.Name = "setting1TogBtn";
            this.setting1TogBtn.SecureLogging = false;
            this.setting1TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting1TogBtn.StaticContentControl = true;
            this.setting1TogBtn.TabIndex = 84;
            this.setting1TogBtn.Text = "setting1TogBtn";
            this.setting1TogBtn.TextAlignLocked = false;
            this.setting1TogBtn.TextColorKey = null;
            this.setting1TogBtn.TextDatabaseKey = "setting1Label";
            this.setting1TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting1TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting1TogBtn.TextMargin = 6;
            this.setting1TogBtn.TextOpacity = 255;
            this.setting1TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting1TogBtn.TextUseParentText = false;
            this.setting1TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting1TogBtn.UseVisualStyleBackColor = true;
            this.setting1TogBtn.Click += new System.EventHandler(this.setting1TogBtn_Click);
            // 
            // setting2TogBtn
            // 
            this.setting2TogBtn.ButtonClickTogglesHighlight = true;
            this.setting2TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting2TogBtn.Checked = true;
            this.setting2TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting2TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting2TogBtn.Hilighted = true;
            this.setting2TogBtn.IdentifierForControl = null;
            this.setting2TogBtn.Location = new System.Drawing.Point(20, 175);
            this.setting2TogBtn.Name = "setting2TogBtn";
            this.setting2TogBtn.SecureLogging = false;
            this.setting2TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting2TogBtn.StaticContentControl = true;
            this.setting2TogBtn.TabIndex = 84;
            this.setting2TogBtn.Text = "setting2TogBtn";
            this.setting2TogBtn.TextAlignLocked = false;
            this.setting2TogBtn.TextColorKey = null;
            this.setting2TogBtn.TextDatabaseKey = "setting2Label";
            this.setting2TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting2TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting2TogBtn.TextMargin = 6;
            this.setting2TogBtn.TextOpacity = 255;
            this.setting2TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting2TogBtn.TextUseParentText = false;
            this.setting2TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting2TogBtn.UseVisualStyleBackColor = true;
            this.setting2TogBtn.Click += new System.EventHandler(this.setting2TogBtn_Click);
            // 
            // setting3TogBtn
            // 
            this.setting3TogBtn.ButtonClickTogglesHighlight = true;
            this.setting3TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting3TogBtn.Checked = true;
            this.setting3TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting3TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting3TogBtn.Hilighted = true;
            this.setting3TogBtn.IdentifierForControl = null;
            this.setting3TogBtn.Location = new System.Drawing.Point(20, 250);
            this.setting3TogBtn.Name = "setting3TogBtn";
            this.setting3TogBtn.SecureLogging = false;
            this.setting3TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting3TogBtn.StaticContentControl = true;
            this.setting3TogBtn.TabIndex = 84;
            this.setting3TogBtn.Text = "setting3TogBtn";
            this.setting3TogBtn.TextAlignLocked = false;
            this.setting3TogBtn.TextColorKey = null;
            this.setting3TogBtn.TextDatabaseKey = "setting2Label";
            this.setting3TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting3TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting3TogBtn.TextMargin = 6;
            this.setting3TogBtn.TextOpacity = 255;
            this.setting3TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting3TogBtn.TextUseParentText = false;
            this.setting3TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting3TogBtn.UseVisualStyleBackColor = true;
            this.setting3TogBtn.Click += new System.EventHandler(this.setting3TogBtn_Click);
            // 
            // setting4TogBtn
            // 
            this.setting4TogBtn.ButtonClickTogglesHighlight = true;
            this.setting4TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting4TogBtn.Checked = true;
            this.setting4TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting4TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting4TogBtn.Hilighted = true;
            this.setting4TogBtn.IdentifierForControl = null;
            this.setting4TogBtn.Location = new System.Drawing.Point(20, 325);
            this.setting4TogBtn.Name = "setting4TogBtn";
            this.setting4TogBtn.SecureLogging = false;
            this.setting4TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting4TogBtn.StaticContentControl = true;
            this.setting4TogBtn.TabIndex = 84;
            this.setting4TogBtn.Text = "setting4TogBtn";
            this.setting4TogBtn.TextAlignLocked = false;
            this.setting4TogBtn.TextColorKey = null;
            this.setting4TogBtn.TextDatabaseKey = "setting2Label";
            this.setting4TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting4TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting4TogBtn.TextMargin = 6;
            this.setting4TogBtn.TextOpacity = 255;
            this.setting4TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting4TogBtn.TextUseParentText = false;
            this.setting4TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting4TogBtn.UseVisualStyleBackColor = true;
            this.setting4TogBtn.Click += new System.EventHandler(this.setting4TogBtn_Click);
            // 
            // setting5TogBtn
            // 
            this.setting5TogBtn.ButtonClickTogglesHighlight = true;
            this.setting5TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting5TogBtn.Checked = true;
            this.setting5TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting5TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting5TogBtn.Hilighted = true;
            this.setting5TogBtn.IdentifierForControl = null;
            this.setting5TogBtn.Location = new System.Drawing.Point(20, 400);
            this.setting5TogBtn.Name = "setting5TogBtn";
            this.setting5TogBtn.SecureLogging = false;
            this.setting5TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting5TogBtn.StaticContentControl = true;
            this.setting5TogBtn.TabIndex = 84;
            this.setting5TogBtn.Text = "setting5TogBtn";
            this.setting5TogBtn.TextAlignLocked = false;
            this.setting5TogBtn.TextColorKey = null;
            this.setting5TogBtn.TextDatabaseKey = "setting2Label";
            this.setting5TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting5TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting5TogBtn.TextMargin = 6;
            this.setting5TogBtn.TextOpacity = 255;
            this.setting5TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting5TogBtn.TextUseParentText = false;
            this.setting5TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting5TogBtn.UseVisualStyleBackColor = true;
            this.setting5TogBtn.Click += new System.EventHandler(this.setting5TogBtn_Click);
            // 
            // setting6TogBtn
            // 
            this.setting6TogBtn.ButtonClickTogglesHighlight = true;
            this.setting6TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting6TogBtn.Checked = true;
            this.setting6TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting6TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting6TogBtn.Hilighted = true;
            this.setting6TogBtn.IdentifierForControl = null;
            this.setting6TogBtn.Location = new System.Drawing.Point(20, 475);
            this.setting6TogBtn.Name = "setting6TogBtn";
            this.setting6TogBtn.SecureLogging = false;
            this.setting6TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting6TogBtn.StaticContentControl = true;
            this.setting6TogBtn.TabIndex = 84;
            this.setting6TogBtn.Text = "setting6TogBtn";
            this.setting6TogBtn.TextAlignLocked = false;
            this.setting6TogBtn.TextColorKey = null;
            this.setting6TogBtn.TextDatabaseKey = "setting2Label";
            this.setting6TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting6TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting6TogBtn.TextMargin = 6;
            this.setting6TogBtn.TextOpacity = 255;
            this.setting6TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting6TogBtn.TextUseParentText = false;
            this.setting6TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting6TogBtn.UseVisualStyleBackColor = true;
            this.setting6TogBtn.Click += new System.EventHandler(this.setting6TogBtn_Click);
            // 
            // setting7TogBtn
            // 
            this.setting7TogBtn.ButtonClickTogglesHighlight = true;
            this.setting7TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting7TogBtn.Checked = true;
            this.setting7TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting7TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting7TogBtn.Hilighted = true;
            this.setting7TogBtn.IdentifierForControl = null;
            this.setting7TogBtn.Location = new System.Drawing.Point(20, 550);
            this.setting7TogBtn.Name = "setting7TogBtn";
            this.setting7TogBtn.SecureLogging = false;
            this.setting7TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting7TogBtn.StaticContentControl = true;
            this.setting7TogBtn.TabIndex = 84;
            this.setting7TogBtn.Text = "setting7TogBtn";
            this.setting7TogBtn.TextAlignLocked = false;
            this.setting7TogBtn.TextColorKey = null;
            this.setting7TogBtn.TextDatabaseKey = "setting2Label";
            this.setting7TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting7TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting7TogBtn.TextMargin = 6;
            this.setting7TogBtn.TextOpacity = 255;
            this.setting7TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting7TogBtn.TextUseParentText = false;
            this.setting7TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting7TogBtn.UseVisualStyleBackColor = true;
            this.setting7TogBtn.Click += new System.EventHandler(this.setting7TogBtn_Click);
            // 
            // setting8TogBtn
            // 
            this.setting8TogBtn.ButtonClickTogglesHighlight = true;
            this.setting8TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting8TogBtn.Checked = true;
            this.setting8TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting8TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting8TogBtn.Hilighted = true;
            this.setting8TogBtn.IdentifierForControl = null;
            this.setting8TogBtn.Location = new System.Drawing.Point(370, 100);
            this.setting8TogBtn.Name = "setting8TogBtn";
            this.setting8TogBtn.SecureLogging = false;
            this.setting8TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting8TogBtn.StaticContentControl = true;
            this.setting8TogBtn.TabIndex = 84;
            this.setting8TogBtn.Text = "setting8TogBtn";
            this.setting8TogBtn.TextAlignLocked = false;
            this.setting8TogBtn.TextColorKey = null;
            this.setting8TogBtn.TextDatabaseKey = "setting2Label";
            this.setting8TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting8TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting8TogBtn.TextMargin = 6;
            this.setting8TogBtn.TextOpacity = 255;
            this.setting8TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting8TogBtn.TextUseParentText = false;
            this.setting8TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting8TogBtn.UseVisualStyleBackColor = true;
            this.setting8TogBtn.Click += new System.EventHandler(this.setting8TogBtn_Click);
            // 
            // setting9TogBtn
            // 
            this.setting9TogBtn.ButtonClickTogglesHighlight = true;
            this.setting9TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting9TogBtn.Checked = true;
            this.setting9TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting9TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting9TogBtn.Hilighted = true;
            this.setting9TogBtn.IdentifierForControl = null;
            this.setting9TogBtn.Location = new System.Drawing.Point(370, 175);
            this.setting9TogBtn.Name = "setting9TogBtn";
            this.setting9TogBtn.SecureLogging = false;
            this.setting9TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting9TogBtn.StaticContentControl = true;
            this.setting9TogBtn.TabIndex = 84;
            this.setting9TogBtn.Text = "setting9TogBtn";
            this.setting9TogBtn.TextAlignLocked = false;
            this.setting9TogBtn.TextColorKey = null;
            this.setting9TogBtn.TextDatabaseKey = "setting2Label";
            this.setting9TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting9TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting9TogBtn.TextMargin = 6;
            this.setting9TogBtn.TextOpacity = 255;
            this.setting9TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting9TogBtn.TextUseParentText = false;
            this.setting9TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting9TogBtn.UseVisualStyleBackColor = true;
            this.setting9TogBtn.Click += new System.EventHandler(this.setting9TogBtn_Click);
            // 
            // setting10TogBtn
            // 
            this.setting10TogBtn.ButtonClickTogglesHighlight = true;
            this.setting10TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting10TogBtn.Checked = true;
            this.setting10TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting10TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting10TogBtn.Hilighted = true;
            this.setting10TogBtn.IdentifierForControl = null;
            this.setting10TogBtn.Location = new System.Drawing.Point(370, 250);
            this.setting10TogBtn.Name = "setting10TogBtn";
            this.setting10TogBtn.SecureLogging = false;
            this.setting10TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting10TogBtn.StaticContentControl = true;
            this.setting10TogBtn.TabIndex = 84;
            this.setting10TogBtn.Text = "setting10TogBtn";
            this.setting10TogBtn.TextAlignLocked = false;
            this.setting10TogBtn.TextColorKey = null;
            this.setting10TogBtn.TextDatabaseKey = "setting2Label";
            this.setting10TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting10TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting10TogBtn.TextMargin = 6;
            this.setting10TogBtn.TextOpacity = 255;
            this.setting10TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting10TogBtn.TextUseParentText = false;
            this.setting10TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting10TogBtn.UseVisualStyleBackColor = true;
            this.setting10TogBtn.Click += new System.EventHandler(this.setting10TogBtn_Click);
            // 
            // setting11TogBtn
            // 
            this.setting11TogBtn.ButtonClickTogglesHighlight = true;
            this.setting11TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting11TogBtn.Checked = true;
            this.setting11TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting11TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting11TogBtn.Hilighted = true;
            this.setting11TogBtn.IdentifierForControl = null;
            this.setting11TogBtn.Location = new System.Drawing.Point(370, 325);
            this.setting11TogBtn.Name = "setting11TogBtn";
            this.setting11TogBtn.SecureLogging = false;
            this.setting11TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting11TogBtn.StaticContentControl = true;
            this.setting11TogBtn.TabIndex = 84;
            this.setting11TogBtn.Text = "setting11TogBtn";
            this.setting11TogBtn.TextAlignLocked = false;
            this.setting11TogBtn.TextColorKey = null;
            this.setting11TogBtn.TextDatabaseKey = "setting2Label";
            this.setting11TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting11TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting11TogBtn.TextMargin = 6;
            this.setting11TogBtn.TextOpacity = 255;
            this.setting11TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting11TogBtn.TextUseParentText = false;
            this.setting11TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting11TogBtn.UseVisualStyleBackColor = true;
            this.setting11TogBtn.Click += new System.EventHandler(this.setting11TogBtn_Click);
            // 
            // setting12TogBtn
            // 
            this.setting12TogBtn.ButtonClickTogglesHighlight = true;
            this.setting12TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting12TogBtn.Checked = true;
            this.setting12TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting12TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting12TogBtn.Hilighted = true;
            this.setting12TogBtn.IdentifierForControl = null;
            this.setting12TogBtn.Location = new System.Drawing.Point(370, 400);
            this.setting12TogBtn.Name = "setting12TogBtn";
            this.setting12TogBtn.SecureLogging = false;
            this.setting12TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting12TogBtn.StaticContentControl = true;
            this.setting12TogBtn.TabIndex = 84;
            this.setting12TogBtn.Text = "setting12TogBtn";
            this.setting12TogBtn.TextAlignLocked = false;
            this.setting12TogBtn.TextColorKey = null;
            this.setting12TogBtn.TextDatabaseKey = "setting2Label";
            this.setting12TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting12TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting12TogBtn.TextMargin = 6;
            this.setting12TogBtn.TextOpacity = 255;
            this.setting12TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting12TogBtn.TextUseParentText = false;
            this.setting12TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting12TogBtn.UseVisualStyleBackColor = true;
            this.setting12TogBtn.Click += new System.EventHandler(this.setting12TogBtn_Click);
            // 
            // setting13TogBtn
            // 
            this.setting13TogBtn.ButtonClickTogglesHighlight = true;
            this.setting13TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting13TogBtn.Checked = true;
            this.setting13TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting13TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting13TogBtn.Hilighted = true;
            this.setting13TogBtn.IdentifierForControl = null;
            this.setting13TogBtn.Location = new System.Drawing.Point(370, 475);
            this.setting13TogBtn.Name = "setting13TogBtn";
            this.setting13TogBtn.SecureLogging = false;
            this.setting13TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting13TogBtn.StaticContentControl = true;
            this.setting13TogBtn.TabIndex = 84;
            this.setting13TogBtn.Text = "setting13TogBtn";
            this.setting13TogBtn.TextAlignLocked = false;
            this.setting13TogBtn.TextColorKey = null;
            this.setting13TogBtn.TextDatabaseKey = "setting2Label";
            this.setting13TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting13TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting13TogBtn.TextMargin = 6;
            this.setting13TogBtn.TextOpacity = 255;
            this.setting13TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting13TogBtn.TextUseParentText = false;
            this.setting13TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting13TogBtn.UseVisualStyleBackColor = true;
            this.setting13TogBtn.Click += new System.EventHandler(this.setting13TogBtn_Click);
            // 
            // setting14TogBtn
            // 
            this.setting14TogBtn.ButtonClickTogglesHighlight = true;
            this.setting14TogBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.setting14TogBtn.Checked = true;
            this.setting14TogBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.setting14TogBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting14TogBtn.Hilighted = true;
            this.setting14TogBtn.IdentifierForControl = null;
            this.setting14TogBtn.Location = new System.Drawing.Point(370, 550);
            this.setting14TogBtn.Name = "setting14TogBtn";
            this.setting14TogBtn.SecureLogging = false;
            this.setting14TogBtn.Size = new System.Drawing.Size(340, 65);
            this.setting14TogBtn.StaticContentControl = true;
            this.setting14TogBtn.TabIndex = 84;
            this.setting14TogBtn.Text = "setting14TogBtn";
            this.setting14TogBtn.TextAlignLocked = false;
            this.setting14TogBtn.TextColorKey = null;
            this.setting14TogBtn.TextDatabaseKey = "setting2Label";
            this.setting14TogBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.setting14TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.setting14TogBtn.TextMargin = 6;
            this.setting14TogBtn.TextOpacity = 255;
            this.setting14TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setting14TogBtn.TextUseParentText = false;
            this.setting14TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.setting14TogBtn.UseVisualStyleBackColor = true;
            this.setting14TogBtn.Click += new System.EventHandler(this.setting14TogBtn_Click);
            // 
            // selectAllBtn
            // 
            this.selectAllBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.selectAllBtn.Checked = false;
            this.selectAllBtn.DatabaseKey = "FormGenericSaveLoadSetupInfo.SelectAll";
            this.selectAllBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(11));
            this.selectAllBtn.Hilighted = false;
            this.selectAllBtn.IdentifierForControl = null;
            this.selectAllBtn.Location = new System.Drawing.Point(730, 270);
            this.selectAllBtn.Name = "selectAllBtn";
            this.selectAllBtn.SecureLogging = false;
            this.selectAllBtn.Size = new System.Drawing.Size(150, 150);
            this.selectAllBtn.StaticContentControl = true;
            this.selectAllBtn.TabIndex = 7;
            this.selectAllBtn.Text = null;
            this.selectAllBtn.TextAlignLocked = false;
            this.selectAllBtn.TextColorKey = "Dialog.ButtonText";
            this.selectAllBtn.TextDatabaseKey = "Common.SelectAll";
            this.selectAllBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(11));
            this.selectAllBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.selectAllBtn.TextMargin = 0;
            this.selectAllBtn.TextOpacity = 255;
            this.selectAllBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.selectAllBtn.TextUseParentText = false;
            this.selectAllBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.selectAllBtn.UseVisualStyleBackColor = true;
            this.selectAllBtn.Click += new System.EventHandler(this.selectAllBtn_Click);
            // 
            // deselectAllBtn
            // 
            this.deselectAllBtn.ButtonSize = new System.Drawing.Size(79, 79);
            this.deselectAllBtn.Checked = false;
            this.deselectAllBtn.DatabaseKey = "FormGenericSaveLoadSetupInfo.DeselectAll";
            this.deselectAllBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(11));
            this.deselectAllBtn.Hilighted = false;
            this.deselectAllBtn.IdentifierForControl = null;
            this.deselectAllBtn.Location = new System.Drawing.Point(730, 430);
            this.deselectAllBtn.Name = "deselectAllBtn";
            this.deselectAllBtn.SecureLogging = false;
            this.deselectAllBtn.Size = new System.Drawing.Size(150, 150);
            this.deselectAllBtn.StaticContentControl = true;
            this.deselectAllBtn.TabIndex = 7;
            this.deselectAllBtn.Text = null;
            this.deselectAllBtn.TextAlignLocked = false;
            this.deselectAllBtn.TextColorKey = "Dialog.ButtonText";
            this.deselectAllBtn.TextDatabaseKey = "Common.DeselectAll";
            this.deselectAllBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(11));
            this.deselectAllBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.deselectAllBtn.TextMargin = 0;
            this.deselectAllBtn.TextOpacity = 255;
            this.deselectAllBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deselectAllBtn.TextUseParentText = false;
            this.deselectAllBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.deselectAllBtn.UseVisualStyleBackColor = true;
            this.deselectAllBtn.Click += new System.EventHandler(this.deselectAllBtn_Click);
            // 
            // personalityBtn
            // 
            this.personalityBtn.ButtonClickTogglesHighlight = true;
            this.personalityBtn.ButtonSize = new System.Drawing.Size(32, 32);
            this.personalityBtn.Checked = true;
            this.personalityBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.personalityBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.personalityBtn.Hilighted = true;
            this.personalityBtn.IdentifierForControl = null;
            this.personalityBtn.Location = new System.Drawing.Point(20, 630);
            this.personalityBtn.Name = "personalityBtn";
            this.personalityBtn.SecureLogging = false;
            this.personalityBtn.Size = new System.Drawing.Size(396, 65);
            this.personalityBtn.StaticContentControl = true;
            this.personalityBtn.TabIndex = 84;
            this.personalityBtn.Text = "personalityBtn";
            this.personalityBtn.TextAlignLocked = false;
            this.personalityBtn.TextColorKey = null;
            this.personalityBtn.TextDatabaseKey = "FormGenericSaveLoadSetupInfo.LoadPersonalityOnly";
            this.personalityBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.personalityBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.personalityBtn.TextMargin = 6;
            this.personalityBtn.TextOpacity = 255;
            this.personalityBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.personalityBtn.TextUseParentText = false;
            this.personalityBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.personalityBtn.UseVisualStyleBackColor = true;
            this.personalityBtn.Click += new System.EventHandler(this.personalityBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.AutoClickEnabled = true;
            this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
            this.previousBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this.previousBtn.Hilighted = false;
            this.previousBtn.IdentifierForControl = null;
            this.previousBtn.Location = new System.Drawing.Point(25, 702);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.SecureLogging = false;
            this.previousBtn.Size = new System.Drawing.Size(76, 56);
            this.previousBtn.StaticContentControl = true;
            this.previousBtn.TabIndex = 30;
            this.previousBtn.Text = "previousBtn";
            this.previousBtn.TextAlignLocked = false;
            this.previousBtn.TextColorKey = null;
            this.previousBtn.TextDatabaseKey = null;
            this.previousBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this.previousBtn.TextMargin = 0;
            this.previousBtn.TextOpacity = 255;
            this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.TextUseParentText = false;
            this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.AutoClickEnabled = true;
            this.nextBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextBtn.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this.nextBtn.Hilighted = false;
            this.nextBtn.IdentifierForControl = null;
            this.nextBtn.Location = new System.Drawing.Point(615, 702);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.SecureLogging = false;
            this.nextBtn.Size = new System.Drawing.Size(76, 56);
            this.nextBtn.StaticContentControl = true;
            this.nextBtn.TabIndex = 31;
            this.nextBtn.Text = "nextBtn";
            this.nextBtn.TextAlignLocked = false;
            this.nextBtn.TextColorKey = null;
            this.nextBtn.TextDatabaseKey = null;
            this.nextBtn.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
            this.nextBtn.TextMargin = 0;
            this.nextBtn.TextOpacity = 255;
            this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.TextUseParentText = false;
            this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // pageInfoLabel
            // 
            this.pageInfoLabel.DatabaseKey = null;
            this.pageInfoLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pageInfoLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(3));
            this.pageInfoLabel.ForeColor = System.Drawing.Color.White;
            this.pageInfoLabel.IdentifierForControl = null;
            this.pageInfoLabel.Location = new System.Drawing.Point(260, 717);
            this.pageInfoLabel.Name = "pageInfoLabel";
            this.pageInfoLabel.Size = new System.Drawing.Size(185, 24);
            this.pageInfoLabel.StaticContentControl = true;
            this.pageInfoLabel.TabIndex = 32;
            this.pageInfoLabel.Text = "label";
            this.pageInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pageInfoLabel.TextAlignLocked = false;
            this.pageInfoLabel.TextColorKey = null;
            this.pageInfoLabel.TextDatabaseKey = null;
            this.pageInfoLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(3));
            this.pageInfoLabel.TextMargin = 0;
            this.pageInfoLabel.TextOpacity = 255;
            this.pageInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pageInfoLabel.TextUseParentText = true;
            this.pageInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormGenericSaveLoadSetupInfoXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.personalityBtn);
            this.Controls.Add(this.deselectAllBtn);
            this.Controls.Add(this.selectAllBtn);
            this.Controls.Add(this.noneAvailLabel);
            this.Controls.Add(this.pageInfoLabel);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.previousBtn);
            this.Controls.Add(this.setting14TogBtn);
            this.Controls.Add(this.setting13TogBtn);
            this.Controls.Add(this.setting12TogBtn);
            this.Controls.Add(this.setting11TogBtn);
            this.Controls.Add(this.setting10TogBtn);
            this.Controls.Add(this.setting9TogBtn);
            this.Controls.Add(this.setting8TogBtn);
            this.Controls.Add(this.setting7TogBtn);
            this.Controls.Add(this.setting6TogBtn);
            this.Controls.Add(this.setting5TogBtn);
            this.Controls.Add(this.setting4TogBtn);
            this.Controls.Add(this.setting3TogBtn);
            this.Controls.Add(this.setting2TogBtn);
            this.Controls.Add(this.setting1TogBtn);
            this.Controls.Add(this.pagingPanel);
            this.Name = "FormGenericSaveLoadSetupInfoXL";
            this.ShowInTaskbar = false;
            this.Text = "FormGenericSaveLoadSetupInfoXL";
            this.Controls.SetChildIndex(this.pagingPanel, 0);
            this.Controls.SetChildIndex(this.setting1TogBtn, 0);
            this.Controls.SetChildIndex(this.setting2TogBtn, 0);
            this.Controls.SetChildIndex(this.setting3TogBtn, 0);
            this.Controls.SetChildIndex(this.setting4TogBtn, 0);
            this.Controls.SetChildIndex(this.setting5TogBtn, 0);
            this.Controls.SetChildIndex(this.setting6TogBtn, 0);
            this.Controls.SetChildIndex(this.setting7TogBtn, 0);
            this.Controls.SetChildIndex(this.setting8TogBtn, 0);
            this.Controls.SetChildIndex(this.setting9TogBtn, 0);
            this.Controls.SetChildIndex(this.setting10TogBtn, 0);
            this.Controls.SetChildIndex(this.setting11TogBtn, 0);
            this.Controls.SetChildIndex(this.setting12TogBtn, 0);
            this.Controls.SetChildIndex(this.setting13TogBtn, 0);
            this.Controls.SetChildIndex(this.setting14TogBtn, 0);
            this.Controls.SetChildIndex(this.previousBtn, 0);
            this.Controls.SetChildIndex(this.nextBtn, 0);
            this.Controls.SetChildIndex(this.pageInfoLabel, 0);
            this.Controls.SetChildIndex(this.noneAvailLabel, 0);
            this.Controls.SetChildIndex(this.selectAllBtn, 0);
            this.Controls.SetChildIndex(this.deselectAllBtn, 0);
            this.Controls.SetChildIndex(this.personalityBtn, 0);
            this.ResumeLayout(false);

        }

        #endregion

        public override void HandleAction()
        {
            // Starts true so that, with no groups to process, the base action still runs.
            bool loadOK = true;
            if (settingsGroups != null && settingsGroups.Length != 0)
            {
                // The controller receives every flag plus the personality checkbox state, and
                // returns an XML document describing failures, or null.
                XmlDocument messages = MyController.SaveSettings(groupTracker, personalityBtn.Checked);
                loadOK = ShowStatusDialog(messages);
            }

            if (loadOK)
            {
                // Reached only when ShowStatusDialog reports success; a failed save keeps the user
                // on this page.
                base.HandleAction();
            }
        }

        /// <summary>
        /// Based upon the contents in rDoc, this method will either display an error
        /// that happened when trying to save a particular property or display warnings 
        /// letting the user know that certain properties were unable to beloaded. If all
        /// of the contents of teh XML Document are empty then this method assumes that
        /// the load or save were successful and lets the user know.
        /// </summary>
        /// <param name="rDoc">The results from the load or save</param>
        /// <returns>Boolean to indicate whether the save or load was successful</returns>
        public bool ShowStatusDialog(XmlDocument rDoc)
        {
            bool returnValue = true;
            KioskMessageBoxXL statusDialog = new KioskMessageBoxXL();

            statusDialog.LabelDatabaseKeys = "Common.OK";
            statusDialog.ButtonDatabaseKeys = "Dialog.Button.OK";

            if (rDoc != null)
            {
                statusDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";

                // Only the first child element of the returned document is read; each of its
                // attributes holds a group name.
                XmlNodeList nl = rDoc.DocumentElement.ChildNodes;
                XmlAttributeCollection aColl = nl.Item(0).Attributes;

                if (MyController.IsSaveInEffect)
                {
                    // In save mode only the first attribute is named in the message, and the false
                    // result keeps HandleAction from continuing.
                    string[] param = new string[1] { _mm.GetTextString(this.MyController.GetUIName(aColl[0].Value)) };
                    statusDialog.MessageText =
                        _mm.GetTextStringSubst("FormGenericSaveLoadSetupInfo.SaveError", param);
                    returnValue = false;
                    statusDialog.ShowDialog();
                }
                else
                {
                    StringBuilder buffer = new StringBuilder();
                    buffer.Append(_mm.GetTextString("FormGenericSaveLoadSetupInfo.LoadErrorPart1") + "\n");

                    // Multiple errors can happen, in this case we have to loop
                    // through all of the errors that occured.
                    for (int i = 0; i < aColl.Count; i++)
                    {
                        // In load mode every failing group's localized name is listed, one per
                        // line, between the two message parts.
                        buffer.Append(_mm.GetTextString(this.MyController.GetUIName(aColl[i].Value)) + "\n");
                    }
                    buffer.Append("\n" + _mm.GetTextString("FormGenericSaveLoadSetupInfo.LoadErrorPart2"));
                    statusDialog.MessageText = buffer.ToString();
                    // Do not return to the main menu because the user will have to tell 
                    // the technician what is wrong, so they can fix it.
                    returnValue = true;
                    statusDialog.ShowDialog();
                    // Database connections are closed before the reboot is requested, after the
                    // user has dismissed the dialog.
                    EPXCONFIGLib.IEpxConfig epxConfig = new EPXCONFIGLib.EpxConfigClass();
                    ((EPXCONFIGLib.IEpxConfigGoByeBye)epxConfig).CloseAllDatabaseConnectionsImmediately();
                    epxConfig = null;
                    SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
                }
            }
            else
            {
                // A null document means success; only a load shows a confirmation and reboots,
                // while a successful save shows nothing and returns true.
                if (!MyController.IsSaveInEffect)
                {
                    statusDialog.BackgroundDatabaseKey = "Dialog.Background.Info";
                    StringBuilder buffer = new StringBuilder();
                    buffer.Append(_mm.GetTextString("FormGenericSaveLoadSetupInfo.LoadOK"));
                    statusDialog.MessageText = buffer.ToString();
                    statusDialog.ShowDialog();
                    EPXCONFIGLib.IEpxConfig epxConfig = new EPXCONFIGLib.EpxConfigClass();
                    ((EPXCONFIGLib.IEpxConfigGoByeBye)epxConfig).CloseAllDatabaseConnectionsImmediately();
                    epxConfig = null;
                    SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
                }
            }

            // Disposed on every path, including the save-success path where the dialog was never
            // shown.
            statusDialog.Dispose();
            statusDialog = null;

            return returnValue;
        }


    }
}
