/*
 * Lets the user choose, for each service level, which slot every delegate row is routed to, and
 * saves the choices through a controller. When the view is activated, it hides the rows and starts
 * a 100 ms one-shot timer. The timer tick shows a please-wait box, calls EnteringForm, loads the
 * service-level names and shows level 0. ShowServiceLevel fetches that level's DelegateInfo array
 * into Settings and resets paging, and ShowPage fills six rows from Settings starting at Start.
 * Clicking a row lists that delegate's WillingSlots as ID buttons, and clicking a button writes
 * Slot back into the same DelegateInfo object. HandleAction calls Save, then goes back, navigates
 * elsewhere or reboots, depending on the SaveAction attribute.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    /// <summary>
    /// All data access goes through MyController, which is the base Controller cast to IController,
    /// so the form needs a controller that implements that interface.
    /// </summary>
    public class FormSetupRouting : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Read from the navigator's SaveAction attribute. HandleAction navigates to "previous"
        /// when it is empty, reboots when it is "reboot", and otherwise uses the value itself as
        /// the navigation target.
        /// </summary>
        private string _saveAction;

        /// <summary>
        /// One delegate row. ShowPage builds the row's text key from Name and shows Slot only when
        /// Enabled is true. row_Click offers one ID button per WillingSlots entry, and
        /// idButton_Click stores the chosen entry in Slot.
        /// </summary>
        public class DelegateInfo
        {
            public string Name;
            public int ServiceLevelIndex;
            public bool Enabled;
            public int Slot;
            public int[] WillingSlots;
        }

        /// <summary>
        /// Interface for FormServices and FormUpgrade controllers to implement.
        /// </summary>
        public interface IController 
        {
            /// <summary>
            /// Called once per activation, from the timer tick, before ServiceLevels is read.
            /// </summary>
            void EnteringForm();
            string[] ServiceLevels 
            {
                get;
            }
            /// <summary>
            /// The form keeps the returned array as Settings and changes Slot on those objects in
            /// place. Save is later called with no arguments.
            /// </summary>
            DelegateInfo[]  GetInfoForServiceLevel(int serviceLevelIndex);
            void Save();
            /// <summary>
            /// Set to false when the view is activated and to true after any ID button click.
            /// PromptForVerify returns it.
            /// </summary>
            bool ChangesMade
            {
                get;
                set;
            }
            bool RequiresRestart
            {
                get;
            }
            /// <summary>
            /// Substituted into the restart success message shown before a reboot.
            /// </summary>
            int SlotNumber
            {
                get;
            }
        }

        /// <summary>
        /// Returns null if the controller does not implement IController, and then every member
        /// call here throws.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
         }

        /// <summary>
        /// One-shot timer. It is created in KioskViewActivated and disposed on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer _kickoff;

        //RadioGroup for Id buttons.
        private RadioGroup _radioIds;
        // list of service levels
        private string[] _serviceLevels;
        // index of service level currently being shown
        private int _serviceLevelIndex;
        // all info for a service level
        private DelegateInfo[] _infoForThisLevel;

        /// <summary>
        /// Absolute index into Settings of the delegate shown in row 0. It is 0 after
        /// ShowServiceLevel and moves in steps of nButtonsPerPage.
        /// </summary>
        private int _infoIndex;
        /// <summary>
        /// Rows per page, taken from the number of destination labels (six).
        /// </summary>
        private int nButtonsPerPage;

        /// <summary>
        /// Absolute index into Settings, not a row number. row_Click sets it, and idButton_Click
        /// subtracts Start to find the row label.
        /// </summary>
        private int _changingIndex; // index of the delegate that is being changed.

        private Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox _pleaseWaitDialog;
        private System.ComponentModel.Container components = null;

        private ImageButton serviceLevelDownButton;
        private ImageButton serviceLevelUpButton;
        private TransparentLabel serviceLevelHeader;
        private TextField serviceLevelText;
        private TransparentLabel networkIDHeader;
        
        #region Destination and Slot Numbers
        private TransparentLabel[] _destinations;
        private TransparentLabel[] _slots;
        #endregion


        #region Selection Buttons
        private ImageToggleButton[] _idButtons;
        private TransparentLabel[] _idLabels;

        private BorderPanel pagingPanel;
        private BorderPanel SetupPanel;
        private TransparentLabel dest4Label;
        private TransparentLabel dest3Label;
        private TransparentLabel dest2Label;
        private TransparentLabel dest1Label;
        private TransparentLabel dest0Label;
        private TransparentLabel slot4Label;
        private TransparentLabel slot3Label;
        private TransparentLabel slot2Label;
        private TransparentLabel slot1Label;
        private TransparentLabel slot0Label;

        private TransparentLabel id0Label;
        private ImageToggleButton id0Button;
        private TransparentLabel id1Label;
        private ImageToggleButton id1Button;
        private TransparentLabel id2Label;
        private ImageToggleButton id2Button;
        private TransparentLabel id3Label;
        private ImageToggleButton id3Button;
        private TransparentLabel id4Label;
        private ImageToggleButton id4Button;
        private TransparentLabel id5Label;
        private ImageToggleButton id5Button;
        private TransparentLabel id6Label;
        private ImageToggleButton id6Button;
        private TransparentLabel id7Label;
        private ImageToggleButton id7Button;
        private TransparentLabel id8Label;
        private ImageToggleButton id8Button;
        private TransparentLabel id9Label;
        private ImageToggleButton id9Button;
        private TransparentLabel id10Label;
        private ImageToggleButton id10Button;
        private TransparentLabel id11Label;
        private ImageToggleButton id11Button;
        private TransparentLabel id12Label;
        private ImageToggleButton id12Button;
        private TransparentLabel id13Label;
        private ImageToggleButton id13Button;
        private TransparentLabel id14Label;
        private ImageToggleButton id14Button;
        #endregion

        private ImageBox mainBackground;
        private ImageButton previousBtn;
        private ImageButton nextBtn;

        #region Hilight controls
        private TransparentPanel[] _hilightPanel;
        private TransparentPanel hilight6;
        private TransparentPanel hilight5;
        private TransparentPanel hilight4;
        private TransparentPanel hilight3;
        private TransparentPanel hilight2;
        private TransparentLabel dest5Label;
        private TransparentLabel slot5Label;
        private TransparentLabel destHeader;
        private ImageBox productImageBox;
        private TransparentPanel hilight1;
        #endregion

        /// <summary>
        /// Defaults to true. A HideNavigation value of "true" hides the Previous and Start Over
        /// buttons.
        /// </summary>
        private bool _navVisible = true;

     public FormSetupRouting(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            _logger = new LoggingHelper("FormSetupRouting");

            // Defaults to an empty string when the attribute is absent, which selects the
            // navigate-to-previous path after saving.
            _saveAction = viewSettings.Navigator.GetAttribute("SaveAction", "");

            string hideNavigation = viewSettings.Navigator.GetAttribute("HideNavigation", "");
            // Boolean.Parse accepts only true or false, case-insensitive. Any other non-empty
            // value throws a FormatException here in the constructor.
            if (hideNavigation != null && 0 < hideNavigation.Length)
            {
                _navVisible = !Boolean.Parse(hideNavigation);
            }

            // Index i in _destinations, _slots and _hilightPanel is the same screen row, so these
            // arrays must keep equal length and matching order.
            _destinations = new TransparentLabel[] { dest0Label, dest1Label, dest2Label, dest3Label, dest4Label, dest5Label };
            _slots = new TransparentLabel[] { slot0Label, slot1Label, slot2Label, slot3Label, slot4Label, slot5Label };

            // With six labels, page k covers Settings indexes 6k to 6k+5.
            nButtonsPerPage = _destinations.Length;

            // Array position matches each button's Tag ("0" to "14"). idButton_Click parses the
            // Tag to index WillingSlots, and row_Click fills buttons by position.
            _idButtons = new ImageToggleButton[] 
            {
                id0Button,
                id1Button,
                id2Button,
                id3Button,
                id4Button,
                id5Button,
                id6Button,
                id7Button,
                id8Button,
                id9Button,
                id10Button,
                id11Button,
                id12Button,
                id13Button,
                id14Button
            };

            _idLabels = new TransparentLabel[] 
            {
                id0Label,
                id1Label,
                id2Label,
                id3Label,
                id4Label,
                id5Label,
                id6Label,
                id7Label,
                id8Label,
                id9Label,
                id10Label,
                id11Label,
                id12Label,
                id13Label,
                id14Label
            };

            _radioIds = new RadioGroup(_idButtons);
            _radioIds.AlwaysOneChecked = true;

            // hilight1 to hilight6 carry Tags "0" to "5", so the panel at index i outlines row i.
            _hilightPanel = new TransparentPanel[] { hilight1, hilight2, hilight3, hilight4, hilight5, hilight6 };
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

        #region Click handlers
        /// <summary>
        /// Highlights the clicked row and shows one ID button per willing slot of that row's
        /// delegate. For example, with Start 6, a click on row 2 gives delegate 8. If its
        /// WillingSlots is {3,5,7} and its Slot is 5, buttons 0 to 2 appear labelled 3, 5 and 7,
        /// and button 1 is checked.
        /// </summary>
        private void row_Click(object sender, EventArgs e)
        {
            // which row?
            int rowClicked = -1;
            // A row can be clicked on either its destination label or its slot label, so both
            // arrays are compared against the sender.
            for (int i = 0; i < _destinations.Length; i++)
            {
                if (_destinations[i] == sender || _slots[i] == sender)
                {
                    rowClicked = i;
                    break;
                }
            }

            // highlight that row
            if (rowClicked != -1)
            {
                UnhighlightAllRows();
                _hilightPanel[rowClicked].Visible = true;
            }

            //  show radio buttons
            int delegateIndex = Start + rowClicked;
            // Clears the previous row's buttons and check marks first. Otherwise a row with fewer
            // willing slots would leave extra buttons showing.
            HideIDs();
            ChangingIndex = delegateIndex;
            // Shows one button per WillingSlots entry, so a delegate needs no more entries than
            // there are ID buttons (15).
            for (int i = 0; i < Settings[delegateIndex].WillingSlots.Length; i++)
            {
                IDButtons[i].Visible = true;
                if (Settings[delegateIndex].Slot == Settings[delegateIndex].WillingSlots[i])
                {
                    IDButtons[i].Checked = true;
                }
                IDLabels[i].Text = Settings[delegateIndex].WillingSlots[i].ToString();
                IDLabels[i].Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// Used before highlighting a new row and after a slot is picked, so at most one row is
        /// outlined.
        /// </summary>
        private void UnhighlightAllRows()
        {
            for (int i = 0; i < _hilightPanel.Length; i++)
            {
                _hilightPanel[i].Visible = false;
            }
        }

        #region IKioskViewTransition Members
        /// <summary>
        /// Call the controller to get the data, put the data in the UI controls and store it locally.
        /// </summary>
        public void KioskViewActivated()
        {
            // Cleared so that leaving the view without picking a slot does not trigger the verify
            // prompt.
            MyController.ChangesMade = false;
            HideIDs();
            // Hides every row until the data arrives on the timer tick. The same index is used for
            // the six highlight panels.
            for (int i = 0; i < Destinations.Length; i++)
            {
                //hide the controls
                Destinations[i].Visible = false;
                Slots[i].Visible = false;
                _hilightPanel[i].Visible = false;
            }

            // A WinForms timer tick runs later on the UI thread, so this method returns and the
            // view can appear before the blocking load in the tick runs.
            _kickoff = new Timer();
            _kickoff.Tick += new System.EventHandler(_kickoff_Tick);
            _kickoff.Interval = 100;
            _kickoff.Start();
        }
    
        private void _kickoff_Tick(object sender, EventArgs e)
        {
            // Stopped and disposed on the first tick, so the load runs once per activation.
            if (_kickoff != null)
            {
                _kickoff.Stop();
                _kickoff.Dispose();
                _kickoff = null;
            }
            
            // show pleasewait dialog
            // want to show this while the server gets our config data.
                          
            _pleaseWaitDialog = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            _pleaseWaitDialog.MessageDatabaseKey = "Dialog.PleaseWait";
            _pleaseWaitDialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            // Show, BringToFront and Update force the dialog to paint now, because the controller
            // calls that follow hold the UI thread.
            _pleaseWaitDialog.Show();
            _pleaseWaitDialog.Visible = true;
            _pleaseWaitDialog.BringToFront();
            _pleaseWaitDialog.Update();
            
            // Must come before ServiceLevels is read, because the level list is taken right after
            // this call.
            MyController.EnteringForm();

            ServiceLevels = MyController.ServiceLevels;
            // Every activation starts at the first service level and its first page.
            ServiceLevelIndex = 0;
            ShowServiceLevel();

            Update();

            // Removes the please-wait box only after the first page has been filled and painted.
            if (_pleaseWaitDialog != null)
            {
                _pleaseWaitDialog.Dispose();
                _pleaseWaitDialog = null;
            }
        }
        #endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get
            {
                // default behaviour remains
                return true;
            }
        }

        /// <summary>
        /// Together with ActionTextKey, this supplies the keys for the Done graphic and Save text
        /// on the action button, whose press runs HandleAction.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                // default behaviour remains
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                // default behaviour remains
                return "Navigate.Save";
            }
        }


        #endregion

        #region Services Levels
        protected string[] ServiceLevels
        {
            get
            {
                return _serviceLevels;
            }
            set
            {
                _serviceLevels = value;
            }
        }

        protected int ServiceLevelIndex
        {
            get
            {
                return _serviceLevelIndex;
            }
            set
            {
                _serviceLevelIndex = value;
            }
        }

        protected DelegateInfo[] Settings
        {
            get
            {
                return _infoForThisLevel;
            }
            set
            {
                _infoForThisLevel = value;
            }
        }

        /// <summary>
        /// Setting Start does not redraw. Callers follow it with ShowPage.
        /// </summary>
        protected int Start
        {
            get
            {
                return _infoIndex;
            }
            set
            {
                _infoIndex = value;
            }
        }

        protected int ChangingIndex
        {
            get
            {
                return _changingIndex;
            }
            set
            {
                _changingIndex = value;
            }
        }
        #endregion
        
        #region Destination Names and Slot numbers
        protected TransparentLabel[] Destinations
        {
            get
            {
                return _destinations;
            }
        }

        protected TransparentLabel[] Slots
        {
            get
            {
                return _slots;
            }
        }
        #endregion

        #region Select Buttons
        protected ImageToggleButton[] IDButtons
        {
            get
            {
                return _idButtons;
            }
        }

        protected TransparentLabel[] IDLabels
        {
            get
            {
                return _idLabels;
            }
        }
        #endregion

        /// <summary>
        /// Up moves toward index 0. ShowServiceLevel disables this button at index 0 and the down
        /// button at the last index, which keeps the index in range.
        /// </summary>
        private void serviceLevelUpButton_Click(object sender, EventArgs e)
        {
            ServiceLevelIndex--;
            ShowServiceLevel();
        }

        private void serviceLevelDownButton_Click(object sender, EventArgs e)
        {
            ServiceLevelIndex++;
            ShowServiceLevel();
        }

        /// <summary>
        /// Enabled only while Start &gt; 0, so Start goes, for example, from 6 to 0 and never below
        /// zero.
        /// </summary>
        private void previousBtn_Click(object sender, EventArgs e)
        {
            Start -= nButtonsPerPage;
             ShowPage();
        }

        /// <summary>
        /// Enabled only while delegates remain past this page. With 8 delegates, Start moves from 0
        /// to 6 and the page shows delegates 6 and 7.
        /// </summary>
        private void nextBtn_Click(object sender, EventArgs e)
        {
            Start += nButtonsPerPage;
            ShowPage();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a WillingSlots entry of the delegate at ChangingIndex,
        /// stores it as Slot, and shows it on row ChangingIndex − Start. Start cannot change
        /// between row_Click and this click, because paging calls ShowPage, which hides the
        /// buttons.
        /// </summary>
        private void idButton_Click(object sender, EventArgs e)
        {
            // which id 
            ImageToggleButton b = sender as ImageToggleButton;
            // which button goes with the id
            // button IDs are same numbers as buttons, starting from zero
            int buttonNumber = int.Parse((string)b.Tag);

            // get id for this button
            int id = Settings[ChangingIndex].WillingSlots[buttonNumber];
            // set it in the save data
            Settings[ChangingIndex].Slot = id;

            // clear ID Buttons stuff.
            Slots[ChangingIndex - Start].Text = id.ToString();
            HideIDs();
            UnhighlightAllRows();
            // Set even if the chosen slot equals the current one, so any pick causes the verify
            // prompt.
            MyController.ChangesMade = true;
        }


        /// <summary>
        /// Prompt for verification of the navigation panel command is the controller was changed.
        /// </summary>
        /// <returns>Whether or not to prompt the user for verification.</returns>
        protected override bool PromptForVerify()
        {
            // The base form asks for confirmation before a navigation-panel command only when a
            // slot has been changed.
            return MyController.ChangesMade;
        }

        /// <summary>
        /// Saves first, then picks the exit path from _saveAction. Save runs for every exit path,
        /// including the reboot path.
        /// </summary>
        public override void HandleAction()
        {
            // show please wait dialog because it takes a few seconds to save.
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            msgBox.MessageDatabaseKey = "Dialog.PleaseWait";
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
            msgBox.Show();
            msgBox.Visible = true;
            msgBox.BringToFront();
            msgBox.Update();
            // Save blocks the UI thread while the painted please-wait box is visible, and the box
            // is disposed when Save returns.
            MyController.Save();
            msgBox.Dispose();
            msgBox = null;

            // restart?
            if (_saveAction == null || _saveAction.Length == 0)
            {
                // An empty or missing SaveAction returns to the previous view.
                Navigator.Navigate("previous");
                return;
            }

            if (_saveAction == "reboot")
            {
                msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                // GetTextStringSubst fills the text with the controller's SlotNumber, and the
                // result is used as the message key.
                msgBox.MessageDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.SuccessRestart", new string[] { MyController.SlotNumber.ToString() });
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.LabelDatabaseKeys = "Common.OK";
                // With no touch, the box closes after 60 seconds as if button 0 (OK) was pressed,
                // so the reboot still goes ahead.
                msgBox.AutoDismissSeconds = 60; // 60 second wait
                msgBox.AutoDismissButtonIndex = 0;
                msgBox.ShowDialog();
                msgBox.Dispose();
                msgBox = null;

                // this is to release the config service so the restart doesn't get held up
                EPXCONFIGLib.IEpxConfig epxConfig = new EPXCONFIGLib.EpxConfigClass();
                ((EPXCONFIGLib.IEpxConfigGoByeBye)epxConfig).CloseAllDatabaseConnectionsImmediately();
                epxConfig = null;

                // Runs only after the success box has closed and the configuration connections are
                // closed.
                SystemManagementUtils.ShutDown(AppObjects.ShutDownOption.SHUTDOWNOPTIONREBOOTE2KIOSK);
            }
            else
            {
                // Any other SaveAction value is passed to the navigator as a target name.
                Navigator.Navigate(_saveAction);
            }
        }

        /// <summary>
        /// Hide all ID buttons.
        /// </summary>
        private void HideIDs()
        {
            // Also unchecks each button, so a check from one row does not carry over to the next
            // row or page.
            for (int i = 0; i < IDButtons.Length; i++)
            {
                IDButtons[i].Visible = false;
                IDButtons[i].Checked = false;
                IDLabels[i].Visible = false;
            }
        }

        /// <summary>
        /// Show all formation of all delegates at this service level.
        /// </summary>
        private void ShowServiceLevel()
        {
            // ServiceLevels entries are text database keys, not display text.
            serviceLevelText.TextDatabaseKey = ServiceLevels[ServiceLevelIndex];
            // With three levels at index 0, up is disabled and down is enabled. At index 2 it is
            // the reverse.
            serviceLevelDownButton.Enabled = ServiceLevelIndex < ServiceLevels.Length - 1;
            serviceLevelUpButton.Enabled = ServiceLevelIndex > 0;
            // A new Settings array is fetched on every level change, and paging restarts at its
            // first delegate.
            Settings = MyController.GetInfoForServiceLevel(ServiceLevelIndex);
            Start = 0;
            ShowPage();
        }

        private void ShowPage()
        {
            HideIDs();
            UnhighlightAllRows();
            // With 8 delegates and Start 6, rows 0 and 1 show delegates 6 and 7 and rows 2 to 5
            // are hidden. Previous is then enabled and next is disabled, since 12 < 8 is false.
            for (int i = 0; i < nButtonsPerPage; i++)
            {
                if (Start + i >= Settings.Length)
                {
                    // beyond the end
                    Destinations[i].Visible = false;
                    Slots[i].Visible = false;
                }
                else
                {
                    Destinations[i].TextDatabaseKey = "FormSetupRouting.Device." + Settings[Start + i].Name;
                    Destinations[i].Visible = true;
                    // Disabled delegates show the localized "FormSetupRouting.Disabled" text
                    // instead of a slot number, but they can still be clicked and given a slot.
                    Slots[i].Text = Settings[Start + i].Enabled ? Settings[Start + i].Slot.ToString() : Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormSetupRouting.Disabled");
                    Slots[i].Visible = true;
                }
            }

            previousBtn.Enabled = Start > 0;
            nextBtn.Enabled = Start + nButtonsPerPage < Settings.Length;
        }

        /// <summary>
        /// Previous and Start Over are hidden together when HideNavigation is true.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return _navVisible;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return _navVisible;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceLevelDownButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.serviceLevelUpButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.serviceLevelHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.serviceLevelText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.networkIDHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pagingPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SetupPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.dest4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest0Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slot4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slot3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slot2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slot1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slot0Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id0Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id0Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id3Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id4Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id5Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id6Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id6Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id7Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id7Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id8Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id8Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id9Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id9Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id10Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id10Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id11Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id11Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id12Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id12Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id13Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id13Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.id14Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.id14Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.mainBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.hilight6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.hilight5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.hilight4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.hilight3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.hilight2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.hilight1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.dest5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.slot5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.destHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.productImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // serviceLevelDownButton
            // 
            this.serviceLevelDownButton.AutoClickEnabled = true;
            this.serviceLevelDownButton.DatabaseKey = "Common.SmallArrowDown";
            this.serviceLevelDownButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.serviceLevelDownButton.Hilighted = false;
            this.serviceLevelDownButton.IdentifierForControl = null;
            this.serviceLevelDownButton.Location = new System.Drawing.Point(47, 157);
            this.serviceLevelDownButton.Name = "serviceLevelDownButton";
            this.serviceLevelDownButton.Size = new System.Drawing.Size(75, 43);
            this.serviceLevelDownButton.StaticContentControl = true;
            this.serviceLevelDownButton.TabIndex = 10;
            this.serviceLevelDownButton.Text = "downActiveUserModeButton";
            this.serviceLevelDownButton.TextAlignLocked = false;
            this.serviceLevelDownButton.TextColorKey = null;
            this.serviceLevelDownButton.TextDatabaseKey = null;
            this.serviceLevelDownButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.serviceLevelDownButton.TextMargin = 0;
            this.serviceLevelDownButton.TextOpacity = ((byte)(255));
            this.serviceLevelDownButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.serviceLevelDownButton.TextUseParentText = false;
            this.serviceLevelDownButton.Trimming = System.Drawing.StringTrimming.Word;
            this.serviceLevelDownButton.Click += new System.EventHandler(this.serviceLevelDownButton_Click);
            // 
            // serviceLevelUpButton
            // 
            this.serviceLevelUpButton.AutoClickEnabled = true;
            this.serviceLevelUpButton.DatabaseKey = "Common.SmallArrowUp";
            this.serviceLevelUpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.serviceLevelUpButton.Hilighted = false;
            this.serviceLevelUpButton.IdentifierForControl = null;
            this.serviceLevelUpButton.Location = new System.Drawing.Point(47, 112);
            this.serviceLevelUpButton.Name = "serviceLevelUpButton";
            this.serviceLevelUpButton.Size = new System.Drawing.Size(75, 43);
            this.serviceLevelUpButton.StaticContentControl = true;
            this.serviceLevelUpButton.TabIndex = 11;
            this.serviceLevelUpButton.Text = "upActiveUserModeButton";
            this.serviceLevelUpButton.TextAlignLocked = false;
            this.serviceLevelUpButton.TextColorKey = null;
            this.serviceLevelUpButton.TextDatabaseKey = null;
            this.serviceLevelUpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.serviceLevelUpButton.TextMargin = 0;
            this.serviceLevelUpButton.TextOpacity = ((byte)(255));
            this.serviceLevelUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.serviceLevelUpButton.TextUseParentText = false;
            this.serviceLevelUpButton.Trimming = System.Drawing.StringTrimming.Word;
            this.serviceLevelUpButton.Click += new System.EventHandler(this.serviceLevelUpButton_Click);
            // 
            // serviceLevelHeader
            // 
            this.serviceLevelHeader.DatabaseKey = "FormSetupRouting.ServiceLevel";
            this.serviceLevelHeader.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.serviceLevelHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category3;
            this.serviceLevelHeader.ForeColor = System.Drawing.Color.White;
            this.serviceLevelHeader.IdentifierForControl = null;
            this.serviceLevelHeader.Location = new System.Drawing.Point(141, 108);
            this.serviceLevelHeader.Name = "serviceLevelHeader";
            this.serviceLevelHeader.Size = new System.Drawing.Size(318, 26);
            this.serviceLevelHeader.StaticContentControl = true;
            this.serviceLevelHeader.TabIndex = 8;
            this.serviceLevelHeader.Text = "modeTitleLabel";
            this.serviceLevelHeader.TextAlignLocked = false;
            this.serviceLevelHeader.TextColorKey = null;
            this.serviceLevelHeader.TextDatabaseKey = "FormSetupRouting.ServiceLevel";
            this.serviceLevelHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category3;
            this.serviceLevelHeader.TextMargin = 0;
            this.serviceLevelHeader.TextOpacity = ((byte)(255));
            this.serviceLevelHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.serviceLevelHeader.TextUseParentText = true;
            this.serviceLevelHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // serviceLevelText
            // 
            this.serviceLevelText.DatabaseKey = "Edit.TextBackground";
            this.serviceLevelText.ForeColor = System.Drawing.Color.White;
            this.serviceLevelText.Location = new System.Drawing.Point(141, 136);
            this.serviceLevelText.Name = "serviceLevelText";
            this.serviceLevelText.Size = new System.Drawing.Size(336, 40);
            this.serviceLevelText.TabIndex = 12;
            this.serviceLevelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.serviceLevelText.TextAlignLocked = false;
            this.serviceLevelText.TextColorKey = null;
            this.serviceLevelText.TextDatabaseKey = null;
            this.serviceLevelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category6;
            this.serviceLevelText.TextMargin = 5;
            this.serviceLevelText.TextOpacity = ((byte)(255));
            this.serviceLevelText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.serviceLevelText.TextUseParentText = true;
            // 
            // networkIDHeader
            // 
            this.networkIDHeader.DatabaseKey = "FormSetupRouting.NetworkID";
            this.networkIDHeader.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.networkIDHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category2;
            this.networkIDHeader.ForeColor = System.Drawing.Color.White;
            this.networkIDHeader.IdentifierForControl = null;
            this.networkIDHeader.Location = new System.Drawing.Point(368, 218);
            this.networkIDHeader.Name = "networkIDHeader";
            this.networkIDHeader.Size = new System.Drawing.Size(304, 33);
            this.networkIDHeader.StaticContentControl = true;
            this.networkIDHeader.TabIndex = 15;
            this.networkIDHeader.Text = "modeTitleLabel";
            this.networkIDHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.networkIDHeader.TextAlignLocked = false;
            this.networkIDHeader.TextColorKey = null;
            this.networkIDHeader.TextDatabaseKey = "FormSetupRouting.NetworkID";
            this.networkIDHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category2;
            this.networkIDHeader.TextMargin = 0;
            this.networkIDHeader.TextOpacity = ((byte)(255));
            this.networkIDHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.networkIDHeader.TextUseParentText = true;
            this.networkIDHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pagingPanel
            // 
            this.pagingPanel.DatabaseKey = "Setup.ShortArrowBar";
            this.pagingPanel.Location = new System.Drawing.Point(0, 693);
            this.pagingPanel.Name = "pagingPanel";
            this.pagingPanel.Size = new System.Drawing.Size(704, 68);
            this.pagingPanel.TabIndex = 180;
            // 
            // SetupPanel
            // 
            this.SetupPanel.DatabaseKey = "Setup.Panel";
            this.SetupPanel.Location = new System.Drawing.Point(0, 81);
            this.SetupPanel.Name = "SetupPanel";
            this.SetupPanel.Size = new System.Drawing.Size(704, 679);
            this.SetupPanel.TabIndex = 183;
            // 
            // dest4Label
            // 
            this.dest4Label.DatabaseKey = "dest4";
            this.dest4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest4Label.ForeColor = System.Drawing.Color.White;
            this.dest4Label.IdentifierForControl = null;
            this.dest4Label.Location = new System.Drawing.Point(44, 489);
            this.dest4Label.Name = "dest4Label";
            this.dest4Label.Size = new System.Drawing.Size(361, 36);
            this.dest4Label.StaticContentControl = true;
            this.dest4Label.TabIndex = 188;
            this.dest4Label.Text = "option1Label";
            this.dest4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest4Label.TextAlignLocked = false;
            this.dest4Label.TextColorKey = null;
            this.dest4Label.TextDatabaseKey = "dest4";
            this.dest4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest4Label.TextMargin = 0;
            this.dest4Label.TextOpacity = ((byte)(255));
            this.dest4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest4Label.TextUseParentText = true;
            this.dest4Label.Trimming = System.Drawing.StringTrimming.Word;
            this.dest4Label.Click += new System.EventHandler(this.row_Click);
            // 
            // dest3Label
            // 
            this.dest3Label.DatabaseKey = "dest3";
            this.dest3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest3Label.ForeColor = System.Drawing.Color.White;
            this.dest3Label.IdentifierForControl = null;
            this.dest3Label.Location = new System.Drawing.Point(44, 446);
            this.dest3Label.Name = "dest3Label";
            this.dest3Label.Size = new System.Drawing.Size(361, 36);
            this.dest3Label.StaticContentControl = true;
            this.dest3Label.TabIndex = 187;
            this.dest3Label.Text = "option1Label";
            this.dest3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest3Label.TextAlignLocked = false;
            this.dest3Label.TextColorKey = null;
            this.dest3Label.TextDatabaseKey = "dest3";
            this.dest3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest3Label.TextMargin = 0;
            this.dest3Label.TextOpacity = ((byte)(255));
            this.dest3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest3Label.TextUseParentText = true;
            this.dest3Label.Trimming = System.Drawing.StringTrimming.Word;
            this.dest3Label.Click += new System.EventHandler(this.row_Click);
            // 
            // dest2Label
            // 
            this.dest2Label.DatabaseKey = "dest2";
            this.dest2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest2Label.ForeColor = System.Drawing.Color.White;
            this.dest2Label.IdentifierForControl = null;
            this.dest2Label.Location = new System.Drawing.Point(44, 403);
            this.dest2Label.Name = "dest2Label";
            this.dest2Label.Size = new System.Drawing.Size(361, 36);
            this.dest2Label.StaticContentControl = true;
            this.dest2Label.TabIndex = 186;
            this.dest2Label.Text = "option1Label";
            this.dest2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest2Label.TextAlignLocked = false;
            this.dest2Label.TextColorKey = null;
            this.dest2Label.TextDatabaseKey = "dest2";
            this.dest2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest2Label.TextMargin = 0;
            this.dest2Label.TextOpacity = ((byte)(255));
            this.dest2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest2Label.TextUseParentText = true;
            this.dest2Label.Trimming = System.Drawing.StringTrimming.Word;
            this.dest2Label.Click += new System.EventHandler(this.row_Click);
            // 
            // dest1Label
            // 
            this.dest1Label.DatabaseKey = "dest1";
            this.dest1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest1Label.ForeColor = System.Drawing.Color.White;
            this.dest1Label.IdentifierForControl = null;
            this.dest1Label.Location = new System.Drawing.Point(44, 360);
            this.dest1Label.Name = "dest1Label";
            this.dest1Label.Size = new System.Drawing.Size(361, 36);
            this.dest1Label.StaticContentControl = true;
            this.dest1Label.TabIndex = 185;
            this.dest1Label.Text = "option1Label";
            this.dest1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest1Label.TextAlignLocked = false;
            this.dest1Label.TextColorKey = null;
            this.dest1Label.TextDatabaseKey = "dest1";
            this.dest1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest1Label.TextMargin = 0;
            this.dest1Label.TextOpacity = ((byte)(255));
            this.dest1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest1Label.TextUseParentText = true;
            this.dest1Label.Trimming = System.Drawing.StringTrimming.Word;
            this.dest1Label.Click += new System.EventHandler(this.row_Click);
            // 
            // dest0Label
            // 
            this.dest0Label.DatabaseKey = "dest0";
            this.dest0Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest0Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest0Label.ForeColor = System.Drawing.Color.White;
            this.dest0Label.IdentifierForControl = null;
            this.dest0Label.Location = new System.Drawing.Point(44, 317);
            this.dest0Label.Name = "dest0Label";
            this.dest0Label.Size = new System.Drawing.Size(361, 36);
            this.dest0Label.StaticContentControl = true;
            this.dest0Label.TabIndex = 184;
            this.dest0Label.Text = "option1Label";
            this.dest0Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest0Label.TextAlignLocked = false;
            this.dest0Label.TextColorKey = null;
            this.dest0Label.TextDatabaseKey = "dest0";
            this.dest0Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest0Label.TextMargin = 0;
            this.dest0Label.TextOpacity = ((byte)(255));
            this.dest0Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest0Label.TextUseParentText = true;
            this.dest0Label.Trimming = System.Drawing.StringTrimming.Word;
            this.dest0Label.Click += new System.EventHandler(this.row_Click);
            // 
            // slot4Label
            // 
            this.slot4Label.DatabaseKey = "";
            this.slot4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.slot4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot4Label.ForeColor = System.Drawing.Color.White;
            this.slot4Label.IdentifierForControl = null;
            this.slot4Label.Location = new System.Drawing.Point(406, 489);
            this.slot4Label.Name = "slot4Label";
            this.slot4Label.Size = new System.Drawing.Size(260, 36);
            this.slot4Label.StaticContentControl = true;
            this.slot4Label.TabIndex = 193;
            this.slot4Label.Text = "label";
            this.slot4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.slot4Label.TextAlignLocked = false;
            this.slot4Label.TextColorKey = null;
            this.slot4Label.TextDatabaseKey = "";
            this.slot4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot4Label.TextMargin = 0;
            this.slot4Label.TextOpacity = ((byte)(255));
            this.slot4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slot4Label.TextUseParentText = true;
            this.slot4Label.Trimming = System.Drawing.StringTrimming.Word;
            this.slot4Label.Click += new System.EventHandler(this.row_Click);
            // 
            // slot3Label
            // 
            this.slot3Label.DatabaseKey = "";
            this.slot3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.slot3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot3Label.ForeColor = System.Drawing.Color.White;
            this.slot3Label.IdentifierForControl = null;
            this.slot3Label.Location = new System.Drawing.Point(406, 446);
            this.slot3Label.Name = "slot3Label";
            this.slot3Label.Size = new System.Drawing.Size(260, 36);
            this.slot3Label.StaticContentControl = true;
            this.slot3Label.TabIndex = 192;
            this.slot3Label.Text = "label";
            this.slot3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.slot3Label.TextAlignLocked = false;
            this.slot3Label.TextColorKey = null;
            this.slot3Label.TextDatabaseKey = "";
            this.slot3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot3Label.TextMargin = 0;
            this.slot3Label.TextOpacity = ((byte)(255));
            this.slot3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slot3Label.TextUseParentText = true;
            this.slot3Label.Trimming = System.Drawing.StringTrimming.Word;
            this.slot3Label.Click += new System.EventHandler(this.row_Click);
            // 
            // slot2Label
            // 
            this.slot2Label.DatabaseKey = "";
            this.slot2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.slot2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot2Label.ForeColor = System.Drawing.Color.White;
            this.slot2Label.IdentifierForControl = null;
            this.slot2Label.Location = new System.Drawing.Point(406, 403);
            this.slot2Label.Name = "slot2Label";
            this.slot2Label.Size = new System.Drawing.Size(260, 36);
            this.slot2Label.StaticContentControl = true;
            this.slot2Label.TabIndex = 191;
            this.slot2Label.Text = "label";
            this.slot2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.slot2Label.TextAlignLocked = false;
            this.slot2Label.TextColorKey = null;
            this.slot2Label.TextDatabaseKey = "";
            this.slot2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot2Label.TextMargin = 0;
            this.slot2Label.TextOpacity = ((byte)(255));
            this.slot2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slot2Label.TextUseParentText = true;
            this.slot2Label.Trimming = System.Drawing.StringTrimming.Word;
            this.slot2Label.Click += new System.EventHandler(this.row_Click);
            // 
            // slot1Label
            // 
            this.slot1Label.DatabaseKey = "";
            this.slot1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.slot1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot1Label.ForeColor = System.Drawing.Color.White;
            this.slot1Label.IdentifierForControl = null;
            this.slot1Label.Location = new System.Drawing.Point(406, 360);
            this.slot1Label.Name = "slot1Label";
            this.slot1Label.Size = new System.Drawing.Size(260, 36);
            this.slot1Label.StaticContentControl = true;
            this.slot1Label.TabIndex = 190;
            this.slot1Label.Text = "option1Label";
            this.slot1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.slot1Label.TextAlignLocked = false;
            this.slot1Label.TextColorKey = null;
            this.slot1Label.TextDatabaseKey = "";
            this.slot1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot1Label.TextMargin = 0;
            this.slot1Label.TextOpacity = ((byte)(255));
            this.slot1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slot1Label.TextUseParentText = true;
            this.slot1Label.Trimming = System.Drawing.StringTrimming.Word;
            this.slot1Label.Click += new System.EventHandler(this.row_Click);
            // 
            // slot0Label
            // 
            this.slot0Label.DatabaseKey = "";
            this.slot0Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.slot0Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot0Label.ForeColor = System.Drawing.Color.White;
            this.slot0Label.IdentifierForControl = null;
            this.slot0Label.Location = new System.Drawing.Point(406, 317);
            this.slot0Label.Name = "slot0Label";
            this.slot0Label.Size = new System.Drawing.Size(260, 36);
            this.slot0Label.StaticContentControl = true;
            this.slot0Label.TabIndex = 189;
            this.slot0Label.Text = "slotForDest0";
            this.slot0Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.slot0Label.TextAlignLocked = false;
            this.slot0Label.TextColorKey = null;
            this.slot0Label.TextDatabaseKey = "";
            this.slot0Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot0Label.TextMargin = 0;
            this.slot0Label.TextOpacity = ((byte)(255));
            this.slot0Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slot0Label.TextUseParentText = true;
            this.slot0Label.Trimming = System.Drawing.StringTrimming.Word;
            this.slot0Label.Click += new System.EventHandler(this.row_Click);
            // 
            // id0Label
            // 
            this.id0Label.DatabaseKey = "";
            this.id0Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id0Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id0Label.ForeColor = System.Drawing.Color.White;
            this.id0Label.IdentifierForControl = null;
            this.id0Label.Location = new System.Drawing.Point(788, 298);
            this.id0Label.Name = "id0Label";
            this.id0Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id0Label.Size = new System.Drawing.Size(30, 45);
            this.id0Label.StaticContentControl = true;
            this.id0Label.TabIndex = 196;
            this.id0Label.Text = "1";
            this.id0Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id0Label.TextAlignLocked = false;
            this.id0Label.TextColorKey = null;
            this.id0Label.TextDatabaseKey = "";
            this.id0Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id0Label.TextMargin = 0;
            this.id0Label.TextOpacity = ((byte)(255));
            this.id0Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id0Label.TextUseParentText = true;
            this.id0Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id0Button
            // 
            this.id0Button.Checked = false;
            this.id0Button.DatabaseKey = "Common.Radio";
            this.id0Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id0Button.Hilighted = false;
            this.id0Button.IdentifierForControl = null;
            this.id0Button.Location = new System.Drawing.Point(724, 289);
            this.id0Button.Name = "id0Button";
            this.id0Button.Size = new System.Drawing.Size(62, 62);
            this.id0Button.StaticContentControl = true;
            this.id0Button.TabIndex = 197;
            this.id0Button.Tag = "0";
            this.id0Button.Text = null;
            this.id0Button.TextAlignLocked = false;
            this.id0Button.TextColorKey = null;
            this.id0Button.TextDatabaseKey = null;
            this.id0Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id0Button.TextMargin = 0;
            this.id0Button.TextOpacity = ((byte)(255));
            this.id0Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id0Button.TextUseParentText = false;
            this.id0Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id0Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id1Label
            // 
            this.id1Label.DatabaseKey = "";
            this.id1Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id1Label.ForeColor = System.Drawing.Color.White;
            this.id1Label.IdentifierForControl = null;
            this.id1Label.Location = new System.Drawing.Point(788, 378);
            this.id1Label.Name = "id1Label";
            this.id1Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id1Label.Size = new System.Drawing.Size(30, 45);
            this.id1Label.StaticContentControl = true;
            this.id1Label.TabIndex = 198;
            this.id1Label.Text = "1";
            this.id1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id1Label.TextAlignLocked = false;
            this.id1Label.TextColorKey = null;
            this.id1Label.TextDatabaseKey = "";
            this.id1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id1Label.TextMargin = 0;
            this.id1Label.TextOpacity = ((byte)(255));
            this.id1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id1Label.TextUseParentText = true;
            this.id1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id1Button
            // 
            this.id1Button.Checked = false;
            this.id1Button.DatabaseKey = "Common.Radio";
            this.id1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id1Button.Hilighted = false;
            this.id1Button.IdentifierForControl = null;
            this.id1Button.Location = new System.Drawing.Point(724, 369);
            this.id1Button.Name = "id1Button";
            this.id1Button.Size = new System.Drawing.Size(62, 62);
            this.id1Button.StaticContentControl = true;
            this.id1Button.TabIndex = 199;
            this.id1Button.Tag = "1";
            this.id1Button.Text = null;
            this.id1Button.TextAlignLocked = false;
            this.id1Button.TextColorKey = null;
            this.id1Button.TextDatabaseKey = null;
            this.id1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id1Button.TextMargin = 0;
            this.id1Button.TextOpacity = ((byte)(255));
            this.id1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id1Button.TextUseParentText = false;
            this.id1Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id1Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id2Label
            // 
            this.id2Label.DatabaseKey = "";
            this.id2Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id2Label.ForeColor = System.Drawing.Color.White;
            this.id2Label.IdentifierForControl = null;
            this.id2Label.Location = new System.Drawing.Point(788, 458);
            this.id2Label.Name = "id2Label";
            this.id2Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id2Label.Size = new System.Drawing.Size(30, 45);
            this.id2Label.StaticContentControl = true;
            this.id2Label.TabIndex = 200;
            this.id2Label.Text = "1";
            this.id2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id2Label.TextAlignLocked = false;
            this.id2Label.TextColorKey = null;
            this.id2Label.TextDatabaseKey = "";
            this.id2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id2Label.TextMargin = 0;
            this.id2Label.TextOpacity = ((byte)(255));
            this.id2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id2Label.TextUseParentText = true;
            this.id2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id2Button
            // 
            this.id2Button.Checked = false;
            this.id2Button.DatabaseKey = "Common.Radio";
            this.id2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id2Button.Hilighted = false;
            this.id2Button.IdentifierForControl = null;
            this.id2Button.Location = new System.Drawing.Point(724, 449);
            this.id2Button.Name = "id2Button";
            this.id2Button.Size = new System.Drawing.Size(62, 62);
            this.id2Button.StaticContentControl = true;
            this.id2Button.TabIndex = 201;
            this.id2Button.Tag = "2";
            this.id2Button.Text = null;
            this.id2Button.TextAlignLocked = false;
            this.id2Button.TextColorKey = null;
            this.id2Button.TextDatabaseKey = null;
            this.id2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id2Button.TextMargin = 0;
            this.id2Button.TextOpacity = ((byte)(255));
            this.id2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id2Button.TextUseParentText = false;
            this.id2Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id2Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id3Label
            // 
            this.id3Label.DatabaseKey = "";
            this.id3Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id3Label.ForeColor = System.Drawing.Color.White;
            this.id3Label.IdentifierForControl = null;
            this.id3Label.Location = new System.Drawing.Point(788, 538);
            this.id3Label.Name = "id3Label";
            this.id3Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id3Label.Size = new System.Drawing.Size(30, 45);
            this.id3Label.StaticContentControl = true;
            this.id3Label.TabIndex = 202;
            this.id3Label.Text = "1";
            this.id3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id3Label.TextAlignLocked = false;
            this.id3Label.TextColorKey = null;
            this.id3Label.TextDatabaseKey = "";
            this.id3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id3Label.TextMargin = 0;
            this.id3Label.TextOpacity = ((byte)(255));
            this.id3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id3Label.TextUseParentText = true;
            this.id3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id3Button
            // 
            this.id3Button.Checked = false;
            this.id3Button.DatabaseKey = "Common.Radio";
            this.id3Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id3Button.Hilighted = false;
            this.id3Button.IdentifierForControl = null;
            this.id3Button.Location = new System.Drawing.Point(724, 529);
            this.id3Button.Name = "id3Button";
            this.id3Button.Size = new System.Drawing.Size(62, 62);
            this.id3Button.StaticContentControl = true;
            this.id3Button.TabIndex = 203;
            this.id3Button.Tag = "3";
            this.id3Button.Text = null;
            this.id3Button.TextAlignLocked = false;
            this.id3Button.TextColorKey = null;
            this.id3Button.TextDatabaseKey = null;
            this.id3Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id3Button.TextMargin = 0;
            this.id3Button.TextOpacity = ((byte)(255));
            this.id3Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id3Button.TextUseParentText = false;
            this.id3Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id3Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id4Label
            // 
            this.id4Label.DatabaseKey = "";
            this.id4Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id4Label.ForeColor = System.Drawing.Color.White;
            this.id4Label.IdentifierForControl = null;
            this.id4Label.Location = new System.Drawing.Point(788, 618);
            this.id4Label.Name = "id4Label";
            this.id4Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id4Label.Size = new System.Drawing.Size(30, 45);
            this.id4Label.StaticContentControl = true;
            this.id4Label.TabIndex = 204;
            this.id4Label.Text = "1";
            this.id4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id4Label.TextAlignLocked = false;
            this.id4Label.TextColorKey = null;
            this.id4Label.TextDatabaseKey = "";
            this.id4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id4Label.TextMargin = 0;
            this.id4Label.TextOpacity = ((byte)(255));
            this.id4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id4Label.TextUseParentText = true;
            this.id4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id4Button
            // 
            this.id4Button.Checked = false;
            this.id4Button.DatabaseKey = "Common.Radio";
            this.id4Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id4Button.Hilighted = false;
            this.id4Button.IdentifierForControl = null;
            this.id4Button.Location = new System.Drawing.Point(724, 609);
            this.id4Button.Name = "id4Button";
            this.id4Button.Size = new System.Drawing.Size(62, 62);
            this.id4Button.StaticContentControl = true;
            this.id4Button.TabIndex = 205;
            this.id4Button.Tag = "4";
            this.id4Button.Text = null;
            this.id4Button.TextAlignLocked = false;
            this.id4Button.TextColorKey = null;
            this.id4Button.TextDatabaseKey = null;
            this.id4Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id4Button.TextMargin = 0;
            this.id4Button.TextOpacity = ((byte)(255));
            this.id4Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id4Button.TextUseParentText = false;
            this.id4Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id4Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id5Label
            // 
            this.id5Label.DatabaseKey = "";
            this.id5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id5Label.ForeColor = System.Drawing.Color.White;
            this.id5Label.IdentifierForControl = null;
            this.id5Label.Location = new System.Drawing.Point(890, 299);
            this.id5Label.Name = "id5Label";
            this.id5Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id5Label.Size = new System.Drawing.Size(30, 45);
            this.id5Label.StaticContentControl = true;
            this.id5Label.TabIndex = 206;
            this.id5Label.Text = "1";
            this.id5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id5Label.TextAlignLocked = false;
            this.id5Label.TextColorKey = null;
            this.id5Label.TextDatabaseKey = "";
            this.id5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id5Label.TextMargin = 0;
            this.id5Label.TextOpacity = ((byte)(255));
            this.id5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id5Label.TextUseParentText = true;
            this.id5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id5Button
            // 
            this.id5Button.Checked = false;
            this.id5Button.DatabaseKey = "Common.Radio";
            this.id5Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id5Button.Hilighted = false;
            this.id5Button.IdentifierForControl = null;
            this.id5Button.Location = new System.Drawing.Point(826, 290);
            this.id5Button.Name = "id5Button";
            this.id5Button.Size = new System.Drawing.Size(62, 62);
            this.id5Button.StaticContentControl = true;
            this.id5Button.TabIndex = 207;
            this.id5Button.Tag = "5";
            this.id5Button.Text = null;
            this.id5Button.TextAlignLocked = false;
            this.id5Button.TextColorKey = null;
            this.id5Button.TextDatabaseKey = null;
            this.id5Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id5Button.TextMargin = 0;
            this.id5Button.TextOpacity = ((byte)(255));
            this.id5Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id5Button.TextUseParentText = false;
            this.id5Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id5Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id6Label
            // 
            this.id6Label.DatabaseKey = "";
            this.id6Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id6Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id6Label.ForeColor = System.Drawing.Color.White;
            this.id6Label.IdentifierForControl = null;
            this.id6Label.Location = new System.Drawing.Point(890, 378);
            this.id6Label.Name = "id6Label";
            this.id6Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id6Label.Size = new System.Drawing.Size(30, 45);
            this.id6Label.StaticContentControl = true;
            this.id6Label.TabIndex = 208;
            this.id6Label.Text = "1";
            this.id6Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id6Label.TextAlignLocked = false;
            this.id6Label.TextColorKey = null;
            this.id6Label.TextDatabaseKey = "";
            this.id6Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id6Label.TextMargin = 0;
            this.id6Label.TextOpacity = ((byte)(255));
            this.id6Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id6Label.TextUseParentText = true;
            this.id6Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id6Button
            // 
            this.id6Button.Checked = false;
            this.id6Button.DatabaseKey = "Common.Radio";
            this.id6Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id6Button.Hilighted = false;
            this.id6Button.IdentifierForControl = null;
            this.id6Button.Location = new System.Drawing.Point(826, 369);
            this.id6Button.Name = "id6Button";
            this.id6Button.Size = new System.Drawing.Size(62, 62);
            this.id6Button.StaticContentControl = true;
            this.id6Button.TabIndex = 209;
            this.id6Button.Tag = "6";
            this.id6Button.Text = null;
            this.id6Button.TextAlignLocked = false;
            this.id6Button.TextColorKey = null;
            this.id6Button.TextDatabaseKey = null;
            this.id6Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id6Button.TextMargin = 0;
            this.id6Button.TextOpacity = ((byte)(255));
            this.id6Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id6Button.TextUseParentText = false;
            this.id6Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id6Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id7Label
            // 
            this.id7Label.DatabaseKey = "";
            this.id7Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id7Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id7Label.ForeColor = System.Drawing.Color.White;
            this.id7Label.IdentifierForControl = null;
            this.id7Label.Location = new System.Drawing.Point(890, 458);
            this.id7Label.Name = "id7Label";
            this.id7Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id7Label.Size = new System.Drawing.Size(30, 45);
            this.id7Label.StaticContentControl = true;
            this.id7Label.TabIndex = 210;
            this.id7Label.Text = "1";
            this.id7Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id7Label.TextAlignLocked = false;
            this.id7Label.TextColorKey = null;
            this.id7Label.TextDatabaseKey = "";
            this.id7Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id7Label.TextMargin = 0;
            this.id7Label.TextOpacity = ((byte)(255));
            this.id7Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id7Label.TextUseParentText = true;
            this.id7Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id7Button
            // 
            this.id7Button.Checked = false;
            this.id7Button.DatabaseKey = "Common.Radio";
            this.id7Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id7Button.Hilighted = false;
            this.id7Button.IdentifierForControl = null;
            this.id7Button.Location = new System.Drawing.Point(826, 449);
            this.id7Button.Name = "id7Button";
            this.id7Button.Size = new System.Drawing.Size(62, 62);
            this.id7Button.StaticContentControl = true;
            this.id7Button.TabIndex = 211;
            this.id7Button.Tag = "7";
            this.id7Button.Text = null;
            this.id7Button.TextAlignLocked = false;
            this.id7Button.TextColorKey = null;
            this.id7Button.TextDatabaseKey = null;
            this.id7Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id7Button.TextMargin = 0;
            this.id7Button.TextOpacity = ((byte)(255));
            this.id7Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id7Button.TextUseParentText = false;
            this.id7Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id7Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id8Label
            // 
            this.id8Label.DatabaseKey = "";
            this.id8Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id8Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id8Label.ForeColor = System.Drawing.Color.White;
            this.id8Label.IdentifierForControl = null;
            this.id8Label.Location = new System.Drawing.Point(890, 538);
            this.id8Label.Name = "id8Label";
            this.id8Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id8Label.Size = new System.Drawing.Size(30, 45);
            this.id8Label.StaticContentControl = true;
            this.id8Label.TabIndex = 212;
            this.id8Label.Text = "1";
            this.id8Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id8Label.TextAlignLocked = false;
            this.id8Label.TextColorKey = null;
            this.id8Label.TextDatabaseKey = "";
            this.id8Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id8Label.TextMargin = 0;
            this.id8Label.TextOpacity = ((byte)(255));
            this.id8Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id8Label.TextUseParentText = true;
            this.id8Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id8Button
            // 
            this.id8Button.Checked = false;
            this.id8Button.DatabaseKey = "Common.Radio";
            this.id8Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id8Button.Hilighted = false;
            this.id8Button.IdentifierForControl = null;
            this.id8Button.Location = new System.Drawing.Point(826, 529);
            this.id8Button.Name = "id8Button";
            this.id8Button.Size = new System.Drawing.Size(62, 62);
            this.id8Button.StaticContentControl = true;
            this.id8Button.TabIndex = 213;
            this.id8Button.Tag = "8";
            this.id8Button.Text = null;
            this.id8Button.TextAlignLocked = false;
            this.id8Button.TextColorKey = null;
            this.id8Button.TextDatabaseKey = null;
            this.id8Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id8Button.TextMargin = 0;
            this.id8Button.TextOpacity = ((byte)(255));
            this.id8Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id8Button.TextUseParentText = false;
            this.id8Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id8Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id9Label
            // 
            this.id9Label.DatabaseKey = "";
            this.id9Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id9Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id9Label.ForeColor = System.Drawing.Color.White;
            this.id9Label.IdentifierForControl = null;
            this.id9Label.Location = new System.Drawing.Point(890, 618);
            this.id9Label.Name = "id9Label";
            this.id9Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id9Label.Size = new System.Drawing.Size(30, 45);
            this.id9Label.StaticContentControl = true;
            this.id9Label.TabIndex = 214;
            this.id9Label.Text = "1";
            this.id9Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id9Label.TextAlignLocked = false;
            this.id9Label.TextColorKey = null;
            this.id9Label.TextDatabaseKey = "";
            this.id9Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id9Label.TextMargin = 0;
            this.id9Label.TextOpacity = ((byte)(255));
            this.id9Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id9Label.TextUseParentText = true;
            this.id9Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id9Button
            // 
            this.id9Button.Checked = false;
            this.id9Button.DatabaseKey = "Common.Radio";
            this.id9Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id9Button.Hilighted = false;
            this.id9Button.IdentifierForControl = null;
            this.id9Button.Location = new System.Drawing.Point(826, 609);
            this.id9Button.Name = "id9Button";
            this.id9Button.Size = new System.Drawing.Size(62, 62);
            this.id9Button.StaticContentControl = true;
            this.id9Button.TabIndex = 215;
            this.id9Button.Tag = "9";
            this.id9Button.Text = null;
            this.id9Button.TextAlignLocked = false;
            this.id9Button.TextColorKey = null;
            this.id9Button.TextDatabaseKey = null;
            this.id9Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id9Button.TextMargin = 0;
            this.id9Button.TextOpacity = ((byte)(255));
            this.id9Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id9Button.TextUseParentText = false;
            this.id9Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id9Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id10Label
            // 
            this.id10Label.DatabaseKey = "";
            this.id10Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id10Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id10Label.ForeColor = System.Drawing.Color.White;
            this.id10Label.IdentifierForControl = null;
            this.id10Label.Location = new System.Drawing.Point(992, 299);
            this.id10Label.Name = "id10Label";
            this.id10Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id10Label.Size = new System.Drawing.Size(30, 45);
            this.id10Label.StaticContentControl = true;
            this.id10Label.TabIndex = 216;
            this.id10Label.Text = "1";
            this.id10Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id10Label.TextAlignLocked = false;
            this.id10Label.TextColorKey = null;
            this.id10Label.TextDatabaseKey = "";
            this.id10Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id10Label.TextMargin = 0;
            this.id10Label.TextOpacity = ((byte)(255));
            this.id10Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id10Label.TextUseParentText = true;
            this.id10Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id10Button
            // 
            this.id10Button.Checked = false;
            this.id10Button.DatabaseKey = "Common.Radio";
            this.id10Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id10Button.Hilighted = false;
            this.id10Button.IdentifierForControl = null;
            this.id10Button.Location = new System.Drawing.Point(928, 290);
            this.id10Button.Name = "id10Button";
            this.id10Button.Size = new System.Drawing.Size(62, 62);
            this.id10Button.StaticContentControl = true;
            this.id10Button.TabIndex = 217;
            this.id10Button.Tag = "10";
            this.id10Button.Text = null;
            this.id10Button.TextAlignLocked = false;
            this.id10Button.TextColorKey = null;
            this.id10Button.TextDatabaseKey = null;
            this.id10Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id10Button.TextMargin = 0;
            this.id10Button.TextOpacity = ((byte)(255));
            this.id10Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id10Button.TextUseParentText = false;
            this.id10Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id10Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id11Label
            // 
            this.id11Label.DatabaseKey = "";
            this.id11Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id11Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id11Label.ForeColor = System.Drawing.Color.White;
            this.id11Label.IdentifierForControl = null;
            this.id11Label.Location = new System.Drawing.Point(992, 378);
            this.id11Label.Name = "id11Label";
            this.id11Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id11Label.Size = new System.Drawing.Size(30, 45);
            this.id11Label.StaticContentControl = true;
            this.id11Label.TabIndex = 218;
            this.id11Label.Text = "1";
            this.id11Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id11Label.TextAlignLocked = false;
            this.id11Label.TextColorKey = null;
            this.id11Label.TextDatabaseKey = "";
            this.id11Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id11Label.TextMargin = 0;
            this.id11Label.TextOpacity = ((byte)(255));
            this.id11Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id11Label.TextUseParentText = true;
            this.id11Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id11Button
            // 
            this.id11Button.Checked = false;
            this.id11Button.DatabaseKey = "Common.Radio";
            this.id11Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id11Button.Hilighted = false;
            this.id11Button.IdentifierForControl = null;
            this.id11Button.Location = new System.Drawing.Point(928, 369);
            this.id11Button.Name = "id11Button";
            this.id11Button.Size = new System.Drawing.Size(62, 62);
            this.id11Button.StaticContentControl = true;
            this.id11Button.TabIndex = 219;
            this.id11Button.Tag = "11";
            this.id11Button.Text = null;
            this.id11Button.TextAlignLocked = false;
            this.id11Button.TextColorKey = null;
            this.id11Button.TextDatabaseKey = null;
            this.id11Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id11Button.TextMargin = 0;
            this.id11Button.TextOpacity = ((byte)(255));
            this.id11Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id11Button.TextUseParentText = false;
            this.id11Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id11Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id12Label
            // 
            this.id12Label.DatabaseKey = "";
            this.id12Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id12Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id12Label.ForeColor = System.Drawing.Color.White;
            this.id12Label.IdentifierForControl = null;
            this.id12Label.Location = new System.Drawing.Point(992, 458);
            this.id12Label.Name = "id12Label";
            this.id12Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id12Label.Size = new System.Drawing.Size(30, 45);
            this.id12Label.StaticContentControl = true;
            this.id12Label.TabIndex = 220;
            this.id12Label.Text = "1";
            this.id12Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id12Label.TextAlignLocked = false;
            this.id12Label.TextColorKey = null;
            this.id12Label.TextDatabaseKey = "";
            this.id12Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id12Label.TextMargin = 0;
            this.id12Label.TextOpacity = ((byte)(255));
            this.id12Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id12Label.TextUseParentText = true;
            this.id12Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id12Button
            // 
            this.id12Button.Checked = false;
            this.id12Button.DatabaseKey = "Common.Radio";
            this.id12Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id12Button.Hilighted = false;
            this.id12Button.IdentifierForControl = null;
            this.id12Button.Location = new System.Drawing.Point(928, 449);
            this.id12Button.Name = "id12Button";
            this.id12Button.Size = new System.Drawing.Size(62, 62);
            this.id12Button.StaticContentControl = true;
            this.id12Button.TabIndex = 221;
            this.id12Button.Tag = "12";
            this.id12Button.Text = null;
            this.id12Button.TextAlignLocked = false;
            this.id12Button.TextColorKey = null;
            this.id12Button.TextDatabaseKey = null;
            this.id12Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id12Button.TextMargin = 0;
            this.id12Button.TextOpacity = ((byte)(255));
            this.id12Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id12Button.TextUseParentText = false;
            this.id12Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id12Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id13Label
            // 
            this.id13Label.DatabaseKey = "";
            this.id13Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id13Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id13Label.ForeColor = System.Drawing.Color.White;
            this.id13Label.IdentifierForControl = null;
            this.id13Label.Location = new System.Drawing.Point(992, 539);
            this.id13Label.Name = "id13Label";
            this.id13Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id13Label.Size = new System.Drawing.Size(30, 45);
            this.id13Label.StaticContentControl = true;
            this.id13Label.TabIndex = 222;
            this.id13Label.Text = "1";
            this.id13Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id13Label.TextAlignLocked = false;
            this.id13Label.TextColorKey = null;
            this.id13Label.TextDatabaseKey = "";
            this.id13Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id13Label.TextMargin = 0;
            this.id13Label.TextOpacity = ((byte)(255));
            this.id13Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id13Label.TextUseParentText = true;
            this.id13Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id13Button
            // 
            this.id13Button.Checked = false;
            this.id13Button.DatabaseKey = "Common.Radio";
            this.id13Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id13Button.Hilighted = false;
            this.id13Button.IdentifierForControl = null;
            this.id13Button.Location = new System.Drawing.Point(928, 530);
            this.id13Button.Name = "id13Button";
            this.id13Button.Size = new System.Drawing.Size(62, 62);
            this.id13Button.StaticContentControl = true;
            this.id13Button.TabIndex = 223;
            this.id13Button.Tag = "13";
            this.id13Button.Text = null;
            this.id13Button.TextAlignLocked = false;
            this.id13Button.TextColorKey = null;
            this.id13Button.TextDatabaseKey = null;
            this.id13Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id13Button.TextMargin = 0;
            this.id13Button.TextOpacity = ((byte)(255));
            this.id13Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id13Button.TextUseParentText = false;
            this.id13Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id13Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // id14Label
            // 
            this.id14Label.DatabaseKey = "";
            this.id14Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.id14Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id14Label.ForeColor = System.Drawing.Color.White;
            this.id14Label.IdentifierForControl = null;
            this.id14Label.Location = new System.Drawing.Point(992, 618);
            this.id14Label.Name = "id14Label";
            this.id14Label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.id14Label.Size = new System.Drawing.Size(30, 45);
            this.id14Label.StaticContentControl = true;
            this.id14Label.TabIndex = 224;
            this.id14Label.Text = "1";
            this.id14Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.id14Label.TextAlignLocked = false;
            this.id14Label.TextColorKey = null;
            this.id14Label.TextDatabaseKey = "";
            this.id14Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category10;
            this.id14Label.TextMargin = 0;
            this.id14Label.TextOpacity = ((byte)(255));
            this.id14Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id14Label.TextUseParentText = true;
            this.id14Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // id14Button
            // 
            this.id14Button.Checked = false;
            this.id14Button.DatabaseKey = "Common.Radio";
            this.id14Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id14Button.Hilighted = false;
            this.id14Button.IdentifierForControl = null;
            this.id14Button.Location = new System.Drawing.Point(928, 609);
            this.id14Button.Name = "id14Button";
            this.id14Button.Size = new System.Drawing.Size(62, 62);
            this.id14Button.StaticContentControl = true;
            this.id14Button.TabIndex = 225;
            this.id14Button.Tag = "14";
            this.id14Button.Text = null;
            this.id14Button.TextAlignLocked = false;
            this.id14Button.TextColorKey = null;
            this.id14Button.TextDatabaseKey = null;
            this.id14Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.id14Button.TextMargin = 0;
            this.id14Button.TextOpacity = ((byte)(255));
            this.id14Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.id14Button.TextUseParentText = false;
            this.id14Button.Trimming = System.Drawing.StringTrimming.Word;
            this.id14Button.Click += new System.EventHandler(this.idButton_Click);
            // 
            // mainBackground
            // 
            this.mainBackground.DatabaseKey = "Pricing.LayoutPanel3";
            this.mainBackground.Location = new System.Drawing.Point(24, 264);
            this.mainBackground.Name = "mainBackground";
            this.mainBackground.Size = new System.Drawing.Size(660, 356);
            this.mainBackground.TabIndex = 226;
            // 
            // previousBtn
            // 
            this.previousBtn.DatabaseKey = "Common.SmallArrowUp";
            this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.previousBtn.Hilighted = false;
            this.previousBtn.IdentifierForControl = null;
            this.previousBtn.Location = new System.Drawing.Point(47, 271);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.Size = new System.Drawing.Size(75, 43);
            this.previousBtn.StaticContentControl = true;
            this.previousBtn.TabIndex = 227;
            this.previousBtn.Text = "imageButton1";
            this.previousBtn.TextAlignLocked = false;
            this.previousBtn.TextColorKey = null;
            this.previousBtn.TextDatabaseKey = null;
            this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.previousBtn.TextMargin = 0;
            this.previousBtn.TextOpacity = ((byte)(255));
            this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.TextUseParentText = false;
            this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.DatabaseKey = "Common.SmallArrowDown";
            this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.nextBtn.Hilighted = false;
            this.nextBtn.IdentifierForControl = null;
            this.nextBtn.Location = new System.Drawing.Point(47, 572);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(75, 43);
            this.nextBtn.StaticContentControl = true;
            this.nextBtn.TabIndex = 228;
            this.nextBtn.Text = "imageButton1";
            this.nextBtn.TextAlignLocked = false;
            this.nextBtn.TextColorKey = null;
            this.nextBtn.TextDatabaseKey = null;
            this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.nextBtn.TextMargin = 0;
            this.nextBtn.TextOpacity = ((byte)(255));
            this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.TextUseParentText = false;
            this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // hilight6
            // 
            this.hilight6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.hilight6.BorderRoundedPercent = 0;
            this.hilight6.BorderVisible = true;
            this.hilight6.BorderWidth = 3;
            this.hilight6.LocalizedCoordsLanguage = "";
            this.hilight6.Location = new System.Drawing.Point(32, 529);
            this.hilight6.Name = "hilight6";
            this.hilight6.Size = new System.Drawing.Size(640, 42);
            this.hilight6.TabIndex = 232;
            this.hilight6.Tag = "5";
            // 
            // hilight5
            // 
            this.hilight5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.hilight5.BorderRoundedPercent = 0;
            this.hilight5.BorderVisible = true;
            this.hilight5.BorderWidth = 3;
            this.hilight5.LocalizedCoordsLanguage = "";
            this.hilight5.Location = new System.Drawing.Point(32, 486);
            this.hilight5.Name = "hilight5";
            this.hilight5.Size = new System.Drawing.Size(640, 42);
            this.hilight5.TabIndex = 233;
            this.hilight5.Tag = "4";
            // 
            // hilight4
            // 
            this.hilight4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.hilight4.BorderRoundedPercent = 0;
            this.hilight4.BorderVisible = true;
            this.hilight4.BorderWidth = 3;
            this.hilight4.LocalizedCoordsLanguage = "";
            this.hilight4.Location = new System.Drawing.Point(32, 443);
            this.hilight4.Name = "hilight4";
            this.hilight4.Size = new System.Drawing.Size(640, 42);
            this.hilight4.TabIndex = 234;
            this.hilight4.Tag = "3";
            // 
            // hilight3
            // 
            this.hilight3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.hilight3.BorderRoundedPercent = 0;
            this.hilight3.BorderVisible = true;
            this.hilight3.BorderWidth = 3;
            this.hilight3.LocalizedCoordsLanguage = "";
            this.hilight3.Location = new System.Drawing.Point(32, 400);
            this.hilight3.Name = "hilight3";
            this.hilight3.Size = new System.Drawing.Size(640, 42);
            this.hilight3.TabIndex = 229;
            this.hilight3.Tag = "2";
            // 
            // hilight2
            // 
            this.hilight2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.hilight2.BorderRoundedPercent = 0;
            this.hilight2.BorderVisible = true;
            this.hilight2.BorderWidth = 3;
            this.hilight2.LocalizedCoordsLanguage = "";
            this.hilight2.Location = new System.Drawing.Point(32, 357);
            this.hilight2.Name = "hilight2";
            this.hilight2.Size = new System.Drawing.Size(640, 42);
            this.hilight2.TabIndex = 230;
            this.hilight2.Tag = "1";
            // 
            // hilight1
            // 
            this.hilight1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.hilight1.BorderRoundedPercent = 0;
            this.hilight1.BorderVisible = true;
            this.hilight1.BorderWidth = 3;
            this.hilight1.LocalizedCoordsLanguage = "";
            this.hilight1.Location = new System.Drawing.Point(32, 314);
            this.hilight1.Name = "hilight1";
            this.hilight1.Size = new System.Drawing.Size(640, 42);
            this.hilight1.TabIndex = 231;
            this.hilight1.Tag = "0";
            // 
            // dest5Label
            // 
            this.dest5Label.DatabaseKey = "dest5";
            this.dest5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.dest5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest5Label.ForeColor = System.Drawing.Color.White;
            this.dest5Label.IdentifierForControl = null;
            this.dest5Label.Location = new System.Drawing.Point(44, 533);
            this.dest5Label.Name = "dest5Label";
            this.dest5Label.Size = new System.Drawing.Size(348, 36);
            this.dest5Label.StaticContentControl = true;
            this.dest5Label.TabIndex = 235;
            this.dest5Label.Text = "option1Label";
            this.dest5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest5Label.TextAlignLocked = false;
            this.dest5Label.TextColorKey = null;
            this.dest5Label.TextDatabaseKey = "dest5";
            this.dest5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.dest5Label.TextMargin = 0;
            this.dest5Label.TextOpacity = ((byte)(255));
            this.dest5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest5Label.TextUseParentText = true;
            this.dest5Label.Trimming = System.Drawing.StringTrimming.Word;
            this.dest5Label.Click += new System.EventHandler(this.row_Click);
            // 
            // slot5Label
            // 
            this.slot5Label.DatabaseKey = "";
            this.slot5Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.slot5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot5Label.ForeColor = System.Drawing.Color.White;
            this.slot5Label.IdentifierForControl = null;
            this.slot5Label.Location = new System.Drawing.Point(406, 533);
            this.slot5Label.Name = "slot5Label";
            this.slot5Label.Size = new System.Drawing.Size(260, 36);
            this.slot5Label.StaticContentControl = true;
            this.slot5Label.TabIndex = 236;
            this.slot5Label.Text = "label";
            this.slot5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.slot5Label.TextAlignLocked = false;
            this.slot5Label.TextColorKey = null;
            this.slot5Label.TextDatabaseKey = "";
            this.slot5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category1;
            this.slot5Label.TextMargin = 0;
            this.slot5Label.TextOpacity = ((byte)(255));
            this.slot5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.slot5Label.TextUseParentText = true;
            this.slot5Label.Trimming = System.Drawing.StringTrimming.Word;
            this.slot5Label.Click += new System.EventHandler(this.row_Click);
            // 
            // destHeader
            // 
            this.destHeader.DatabaseKey = "FormSetupRouting.Destination";
            this.destHeader.Font = new System.Drawing.Font("Arial", 10F);
            this.destHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category2;
            this.destHeader.ForeColor = System.Drawing.Color.White;
            this.destHeader.IdentifierForControl = null;
            this.destHeader.Location = new System.Drawing.Point(40, 218);
            this.destHeader.Name = "destHeader";
            this.destHeader.Size = new System.Drawing.Size(304, 33);
            this.destHeader.StaticContentControl = true;
            this.destHeader.TabIndex = 237;
            this.destHeader.Text = "transparentLabel1";
            this.destHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.destHeader.TextAlignLocked = false;
            this.destHeader.TextColorKey = null;
            this.destHeader.TextDatabaseKey = "FormSetupRouting.Destination";
            this.destHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category2;
            this.destHeader.TextMargin = 0;
            this.destHeader.TextOpacity = ((byte)(255));
            this.destHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.destHeader.TextUseParentText = true;
            this.destHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // productImageBox
            // 
            this.productImageBox.DatabaseKey = "Pricing.2SetupTitles";
            this.productImageBox.Location = new System.Drawing.Point(26, 209);
            this.productImageBox.Name = "productImageBox";
            this.productImageBox.Size = new System.Drawing.Size(659, 51);
            this.productImageBox.TabIndex = 238;
            // 
            // FormSetupRouting
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.networkIDHeader);
            this.Controls.Add(this.destHeader);
            this.Controls.Add(this.productImageBox);
            this.Controls.Add(this.slot5Label);
            this.Controls.Add(this.slot4Label);
            this.Controls.Add(this.slot3Label);
            this.Controls.Add(this.slot2Label);
            this.Controls.Add(this.slot1Label);
            this.Controls.Add(this.dest5Label);
            this.Controls.Add(this.dest4Label);
            this.Controls.Add(this.dest3Label);
            this.Controls.Add(this.dest2Label);
            this.Controls.Add(this.dest1Label);
            this.Controls.Add(this.slot0Label);
            this.Controls.Add(this.dest0Label);
            this.Controls.Add(this.hilight6);
            this.Controls.Add(this.hilight5);
            this.Controls.Add(this.hilight4);
            this.Controls.Add(this.hilight3);
            this.Controls.Add(this.hilight2);
            this.Controls.Add(this.hilight1);
            this.Controls.Add(this.previousBtn);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.mainBackground);
            this.Controls.Add(this.id14Label);
            this.Controls.Add(this.id14Button);
            this.Controls.Add(this.id13Label);
            this.Controls.Add(this.id13Button);
            this.Controls.Add(this.id12Label);
            this.Controls.Add(this.id12Button);
            this.Controls.Add(this.id11Label);
            this.Controls.Add(this.id11Button);
            this.Controls.Add(this.id10Label);
            this.Controls.Add(this.id10Button);
            this.Controls.Add(this.id9Label);
            this.Controls.Add(this.id9Button);
            this.Controls.Add(this.id8Label);
            this.Controls.Add(this.id8Button);
            this.Controls.Add(this.id7Label);
            this.Controls.Add(this.id7Button);
            this.Controls.Add(this.id6Label);
            this.Controls.Add(this.id6Button);
            this.Controls.Add(this.id5Label);
            this.Controls.Add(this.id5Button);
            this.Controls.Add(this.id4Label);
            this.Controls.Add(this.id4Button);
            this.Controls.Add(this.id3Label);
            this.Controls.Add(this.id3Button);
            this.Controls.Add(this.id2Label);
            this.Controls.Add(this.id2Button);
            this.Controls.Add(this.id1Label);
            this.Controls.Add(this.id1Button);
            this.Controls.Add(this.id0Label);
            this.Controls.Add(this.id0Button);
            this.Controls.Add(this.serviceLevelText);
            this.Controls.Add(this.serviceLevelUpButton);
            this.Controls.Add(this.serviceLevelHeader);
            this.Controls.Add(this.serviceLevelDownButton);
            this.Controls.Add(this.pagingPanel);
            this.Controls.Add(this.SetupPanel);
            this.MessageTextKey = "FormSetupRouting.Message";
            this.Name = "FormSetupRouting";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupRouting";
            this.Controls.SetChildIndex(this.SetupPanel, 0);
            this.Controls.SetChildIndex(this.pagingPanel, 0);
            this.Controls.SetChildIndex(this.serviceLevelDownButton, 0);
            this.Controls.SetChildIndex(this.serviceLevelHeader, 0);
            this.Controls.SetChildIndex(this.serviceLevelUpButton, 0);
            this.Controls.SetChildIndex(this.serviceLevelText, 0);
            this.Controls.SetChildIndex(this.id0Button, 0);
            this.Controls.SetChildIndex(this.id0Label, 0);
            this.Controls.SetChildIndex(this.id1Button, 0);
            this.Controls.SetChildIndex(this.id1Label, 0);
            this.Controls.SetChildIndex(this.id2Button, 0);
            this.Controls.SetChildIndex(this.id2Label, 0);
            this.Controls.SetChildIndex(this.id3Button, 0);
            this.Controls.SetChildIndex(this.id3Label, 0);
            this.Controls.SetChildIndex(this.id4Button, 0);
            this.Controls.SetChildIndex(this.id4Label, 0);
            this.Controls.SetChildIndex(this.id5Button, 0);
            this.Controls.SetChildIndex(this.id5Label, 0);
            this.Controls.SetChildIndex(this.id6Button, 0);
            this.Controls.SetChildIndex(this.id6Label, 0);
            this.Controls.SetChildIndex(this.id7Button, 0);
            this.Controls.SetChildIndex(this.id7Label, 0);
            this.Controls.SetChildIndex(this.id8Button, 0);
            this.Controls.SetChildIndex(this.id8Label, 0);
            this.Controls.SetChildIndex(this.id9Button, 0);
            this.Controls.SetChildIndex(this.id9Label, 0);
            this.Controls.SetChildIndex(this.id10Button, 0);
            this.Controls.SetChildIndex(this.id10Label, 0);
            this.Controls.SetChildIndex(this.id11Button, 0);
            this.Controls.SetChildIndex(this.id11Label, 0);
            this.Controls.SetChildIndex(this.id12Button, 0);
            this.Controls.SetChildIndex(this.id12Label, 0);
            this.Controls.SetChildIndex(this.id13Button, 0);
            this.Controls.SetChildIndex(this.id13Label, 0);
            this.Controls.SetChildIndex(this.id14Button, 0);
            this.Controls.SetChildIndex(this.id14Label, 0);
            this.Controls.SetChildIndex(this.mainBackground, 0);
            this.Controls.SetChildIndex(this.nextBtn, 0);
            this.Controls.SetChildIndex(this.previousBtn, 0);
            this.Controls.SetChildIndex(this.hilight1, 0);
            this.Controls.SetChildIndex(this.hilight2, 0);
            this.Controls.SetChildIndex(this.hilight3, 0);
            this.Controls.SetChildIndex(this.hilight4, 0);
            this.Controls.SetChildIndex(this.hilight5, 0);
            this.Controls.SetChildIndex(this.hilight6, 0);
            this.Controls.SetChildIndex(this.dest0Label, 0);
            this.Controls.SetChildIndex(this.slot0Label, 0);
            this.Controls.SetChildIndex(this.dest1Label, 0);
            this.Controls.SetChildIndex(this.dest2Label, 0);
            this.Controls.SetChildIndex(this.dest3Label, 0);
            this.Controls.SetChildIndex(this.dest4Label, 0);
            this.Controls.SetChildIndex(this.dest5Label, 0);
            this.Controls.SetChildIndex(this.slot1Label, 0);
            this.Controls.SetChildIndex(this.slot2Label, 0);
            this.Controls.SetChildIndex(this.slot3Label, 0);
            this.Controls.SetChildIndex(this.slot4Label, 0);
            this.Controls.SetChildIndex(this.slot5Label, 0);
            this.Controls.SetChildIndex(this.productImageBox, 0);
            this.Controls.SetChildIndex(this.destHeader, 0);
            this.Controls.SetChildIndex(this.networkIDHeader, 0);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
