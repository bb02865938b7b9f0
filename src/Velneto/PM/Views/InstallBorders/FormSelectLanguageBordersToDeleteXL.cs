/*
 * A paged kiosk screen that lists the options reported by the controller, up to 21 per page, each
 * as a label with a toggle button, and records which ones are checked in one bool array that
 * outlives page changes. Each toggle click copies the visible page's checked state into that array
 * and (re)starts a two second timer. When the timer fires, a wait message is shown, the controller
 * evaluates the selection and the disk usage percentage is refreshed. The action button asks for
 * confirmation, hands the checked option names to a progress dialog and reports the result.
 * KioskViewActivated must run before any other logic, because it initialises the controller, sizes
 * the status array and resets paging.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;

using Media = Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// Lets the operator select border languages to delete.
    /// </summary>
    public class FormSelectLanguageBordersToDeleteXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// Page size, and also the step by which thisPageID moves, so thisPageID is the index of
        /// the first option shown, not a page number.
        /// </summary>
        private const int maxOptionsInOnePage = 21;
        private TransparentLabel label1;
        private ImageToggleButton button1;
        private TransparentLabel label2;
        private ImageToggleButton button2;
        private TransparentLabel label3;
        private ImageToggleButton button3;
        private TransparentLabel label4;
        private ImageToggleButton button4;
        private TransparentLabel label5;
        private ImageToggleButton button5;
        private ImageToggleButton button6;
        private TransparentLabel label6;
        private ImageToggleButton button7;
        private TransparentLabel label7;
        private ImageToggleButton button8;
        private TransparentLabel label8;
        private ImageToggleButton button9;
        private TransparentLabel label9;
        private ImageToggleButton button10;
        private TransparentLabel label10;
        private ImageToggleButton button11;
        private TransparentLabel label11;
        private ImageToggleButton button12;
        private TransparentLabel label12;
        private ImageToggleButton button13;
        private TransparentLabel label13;
        private ImageToggleButton button14;
        private TransparentLabel label14;
        private ImageToggleButton button15;
        private TransparentLabel label15;
        private ImageToggleButton button16;
        private TransparentLabel label16;
        private ImageToggleButton button17;
        private TransparentLabel label17;
        private ImageToggleButton button18;
        private TransparentLabel label18;
        private ImageToggleButton button19;
        private TransparentLabel label19;
        private ImageToggleButton button20;
        private TransparentLabel label20;
        private ImageToggleButton button21;
        private TransparentLabel label21;
        /// <summary>
        /// Static, so every instance shares these arrays and each constructor reassigns them; slot
        /// k on screen shows option thisPageID + k.
        /// </summary>
        private static TransparentLabel[] labelArray;
        private static ImageToggleButton[] buttonArray;
        /// <summary>
        /// Total option count from the controller; sizes CheckBoxStatus and bounds every loop over
        /// it.
        /// </summary>
        private int numAllOpts;
        /// <summary>
        /// Number of slots in use on the current page, set by UpdateUI and read by
        /// SetCheckBoxStatus.
        /// </summary>
        private int thisPageOptsNum;
        private int thisPageID;
        /// <summary>
        /// One entry per option across all pages; true means checked.
        /// </summary>
        private bool[] CheckBoxStatus;
        /// <summary>
        /// Lower clamp for the displayed percentage; left at its default of 0.
        /// </summary>
        private int usageBarMin;
        private TransparentLabel diskSpaceLabel;
        private TransparentLabel diskSpacePercentage;
        private bool checkCanInstall;
        private LoggingHelper mLog;
        private ImageButton ArrowPrevious;
        private ImageButton ArrowNext;
        /// <summary>
        /// Delays the disk check until clicks stop; null whenever no check is pending.
        /// </summary>
        private System.Windows.Forms.Timer GlowTimer;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Upper clamp for the displayed percentage, so values above 110 show as 110.
        /// </summary>
        private int usageBarMax = 110;
        public FormSelectLanguageBordersToDeleteXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            mLog = new LoggingHelper("FormSelectLanguageBordersToDelete");
            // Must run before the arrays below are built, or they would hold null references.
            InitializeComponent();
            labelArray = new TransparentLabel[maxOptionsInOnePage] { label1, label2, label3, label4, label5, label6,  label7, label8, label9, label10,
            label11, label12, label13, label14, label15, label16, label17, label18, label19, label20, label21};
            buttonArray = new ImageToggleButton[maxOptionsInOnePage] { button1, button2, button3, button4, button5, button6, button7, button8, button9, button10,
            button11, button12, button13, button14, button15, button16, button17, button18, button19, button20, button21};
        }

        private void UpdateUI()
        {
            // Clamps the offset at the first page and disables Previous there.
            if (thisPageID <= 0)
            {
                thisPageID = 0;
                ArrowPrevious.Enabled = false;
            }
            else
                ArrowPrevious.Enabled = true;

            // Offset of the last page: with 45 options, (45 - 1) / 21 = 2, times 21 = 42, so
            // options 42 to 44 form the last page. With 21 options or fewer it is 0; with 0
            // options integer division gives (-1) / 21 = 0.
            int lastPageID = (numAllOpts - 1)/maxOptionsInOnePage * maxOptionsInOnePage;
            if (thisPageID >= lastPageID)
            {
                thisPageID = lastPageID;
                ArrowNext.Enabled = false;
            }
            else
                ArrowNext.Enabled = true;

            // Hides every slot first so slots left over from a fuller page do not stay visible.
            for (int k = 0; k < maxOptionsInOnePage; k++)
            {
                labelArray[k].Visible = false;
                buttonArray[k].Visible = false;
            }
            // Remaining options from this offset, capped at a page: 45 options at offset 42 gives
            // 3.
            thisPageOptsNum = numAllOpts - thisPageID;
            if (thisPageOptsNum >= maxOptionsInOnePage)
                thisPageOptsNum = maxOptionsInOnePage;
            for (int i = 0; i < thisPageOptsNum; i++)
            {
                labelArray[i].TextDatabaseKey = MyController.GetOptionName(thisPageID + i);
                labelArray[i].Visible = true;
                // Restores each slot's checked state from the shared array, because the same
                // buttons are reused on every page.
                buttonArray[i].Checked = GetCheckBoxStatus(i);
                buttonArray[i].Visible = true;
            }
        }
        /// <summary>
        /// Copies every visible button rather than only the clicked one, so all 21 click handlers
        /// can share this method. The first click creates the timer; later clicks restart it, so
        /// the check runs two seconds after the last click.
        /// </summary>
        private void SetCheckBoxStatus()
        {
            for (int i = 0; i < thisPageOptsNum; i++)
            {
                CheckBoxStatus[thisPageID + i] = buttonArray[i].Checked;
            }
            if (GlowTimer == null)
            {
                GlowTimer = new Timer();
                GlowTimer.Tick += new EventHandler(updateDiskUI);
                GlowTimer.Interval = 2000;
                GlowTimer.Start();
            }
            else
            {
                GlowTimer.Stop();
                GlowTimer.Start();
            }
        }
        /// <summary>
        /// i is a slot on the current page, not an option index.
        /// </summary>
        private bool GetCheckBoxStatus(int i)
        {
            return CheckBoxStatus[thisPageID + i];
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Stops the pending timer before teardown so its Tick does not run against a disposed
            // form; the timer is not held in components.
            if (GlowTimer != null)
            {
                GlowTimer.Stop();
                GlowTimer.Enabled = false;
                GlowTimer = null;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        ///<summary>
        /// Gets the selected language list.
        ///</summary>
        private string[] GetChangedLanguageList()
        {
            // Counts first so the result array has exactly one entry per checked option; the names
            // come out in option index order.
            int count = 0;
            for (int index = 0; index < numAllOpts; index++)
            {
                if (CheckBoxStatus[index] == true)
                    count++;
            }

            string[] Langs = new string[count];
            count = 0;
            for (int index = 0; index < numAllOpts; index++)
            {
                if (CheckBoxStatus[index] == true)
                {
                    Langs[count] = MyController.GetOptionName(index);
                    count++;
                }
            }
            return Langs;
        }
        /// ---------------------------------------------------------------------
        /// <summary>
        /// Handles clicking the action toggle button.
        /// </summary>
        /// ---------------------------------------------------------------------
        public override void HandleAction()
        {
            // Cancels any pending disk check so its wait message does not appear during the
            // dialogs below.
            if (GlowTimer != null)
            {
                GlowTimer.Stop();
                GlowTimer.Enabled = false;
                GlowTimer = null;
            }

            KioskMessageBoxXL dlg;
            bool hasChanged = hasDataChanged();
            if (hasChanged)
            {
                dlg = new KioskMessageBoxXL();
                dlg.TextColor = Color.White;
                dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
                dlg.MessageDatabaseKey = "FormSelectBordersToDelete.ConfirmDeleteBorders";
                dlg.LabelDatabaseKeys = "Common.Yes,Common.No";
                dlg.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                dlg.ShowDialog();

                // Any answer other than Yes leaves the selection untouched and stays on this
                // screen.
                if (dlg.ButtonPressed == (int)KioskMessageBoxXL.ButtonPressedValue.Yes)
                {
                    string[] Langs = GetChangedLanguageList();
                    bool bResult;
                    ProgressDialogDeleteLanguageBorders progressDlg = new ProgressDialogDeleteLanguageBorders(Langs);
                    DialogResult dr = progressDlg.ShowDialog();
                    // Any result other than OK from the progress dialog is reported as a failure.
                    if (dr == DialogResult.OK)
                        bResult = true;
                    else
                        bResult = false;

                    dlg = new KioskMessageBoxXL();
                    dlg.TextColor = Color.White;
                    dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    dlg.LabelDatabaseKeys = "Common.OK";
                    dlg.ButtonDatabaseKeys = "Common.SmallDone";
                    if (bResult)
                        dlg.MessageDatabaseKey = "FormSelectLanguageBordersToDelete.BorderLanguageDeleteSuccessMessage";
                    else
                        dlg.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.DataBaseError";

                    dlg.ShowDialog();
                    // The base action runs only after the result message has been dismissed, and
                    // only on the confirmed path.
                    base.HandleAction();
                }
            }
            else
            {
                // Reached when nothing is checked; only a message is shown.
                dlg = new KioskMessageBoxXL();
                dlg.TextColor = Color.White;
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.MessageDatabaseKey = "FormSelectLanguageBordersToDelete.NoLanguageSelectedMessage";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Common.SmallDone";
                dlg.ShowDialog();
            }
        }

        /// ---------------------------------------------------------------------
        /// <summary>
        /// Control gets start over event.
        /// </summary>
        /// <returns>
        /// True  - Continue start over
        /// False - Cancel start over
        /// </returns>
        /// ---------------------------------------------------------------------
        protected override bool VerifyStartOver()
        {
            // With nothing checked, start over proceeds without asking.
            if (hasDataChanged() == true)
            {
                KioskMessageBoxXL dlg = new KioskMessageBoxXL();
                dlg.TextColor = Color.White;
                dlg.LabelDatabaseKeys = "Common.Previous,START_OVER_NO";
                dlg.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                dlg.MessageDatabaseKey = "Dialog.SaveBeforeContinue";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
                dlg.ShowDialog();
                // Yes lets start over continue and discard the selection; any other button cancels
                // it.
                if (dlg.ButtonPressed == (int)KioskMessageBoxXL.ButtonPressedValue.Yes)
                    return true;
                else
                    return false;  //Cancel
            }

            return true;
        }

        /// ---------------------------------------------------------------------
        /// <summary>
        /// Control gets previous event.
        /// </summary>
        /// ---------------------------------------------------------------------
        protected override bool VerifyPrevious()
        {
            // Same prompt and rule as VerifyStartOver, applied to moving back.
            if (hasDataChanged() == true)
            {
                KioskMessageBoxXL dlg = new KioskMessageBoxXL();
                dlg.TextColor = Color.White;
                dlg.LabelDatabaseKeys = "Common.Previous,START_OVER_NO";
                dlg.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                dlg.MessageDatabaseKey = "Dialog.SaveBeforeContinue";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
                dlg.ShowDialog();
                if (dlg.ButtonPressed == (int)KioskMessageBoxXL.ButtonPressedValue.Yes)
                    return true;
                else
                    return false;  //Cancel
            }

            return true;
        }

        /// <summary>
        /// Since the array starts all false, "changed" here means at least one option is checked.
        /// </summary>
        private bool hasDataChanged()
        {
            for (int index = 0; index < numAllOpts; index++)
            {
                if (CheckBoxStatus[index] == true)
                    return true;
            }
            return false;
        }

        #region updateDiskUI
        /// <summary>
        /// Timer Tick adapter to the parameterless check.
        /// </summary>
        private void updateDiskUI(object myObject, EventArgs myEventArgs)
        {
            updateDiskUI();
        }
        private void updateDiskUI()
        {
            // Stops and drops the timer so a burst of clicks causes exactly one check; the next
            // click creates a new timer.
            if (GlowTimer != null)
            {
                GlowTimer.Stop();
                GlowTimer.Enabled = false;
                GlowTimer = null;
            }

            KioskMessageBoxXL dlg = new KioskMessageBoxXL();
            dlg.TextColor = Color.White;
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
            dlg.BringToFront();
            // Shown non-modally and painted at once, because the controller call below blocks the
            // UI thread while the message is up.
            dlg.Show();
            dlg.Update();

            try
            {
                // Passes the whole status array, including options on other pages.
                checkCanInstall = MyController.CheckLanguageBordersSelected(CheckBoxStatus);
            }
            catch (Exception e)
            {
                // A failure is only logged; the percentage below is still refreshed from whatever
                // the controller currently holds.
                mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not Get Disk Free Space : " + e.Message);
            }

            updateDiskUsage(MyController.DiskSpacePercentage);
            dlg.Close();
        }
        /// <summary>
        /// Clamps to usageBarMin..usageBarMax before display: 130 shows "110 %", -5 shows "0 %".
        /// </summary>
        private void updateDiskUsage(int value)
        {
            if (value < usageBarMin)
                value = usageBarMin;

            if (value > usageBarMax)
                value = usageBarMax;
            diskSpacePercentage.Text = value.ToString() + " %";
        }
        #endregion
        #region IKioskActionSettings Members
        /// <summary>
        /// Null when Controller does not implement this interface; only KioskViewActivated checks
        /// for that.
        /// </summary>
        private FormSelectLanguageBordersToDelete.IController MyController
        {
            get
            {
                return Controller as FormSelectLanguageBordersToDelete.IController;
            }
        }
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Setup.DeleteTrashCan"; }
        }

        public string ActionTextKey
        {
            get { return "Setup.Delete"; }
        }
        #endregion

        #region IKioskViewTransition Members
        public void KioskViewActivated()
        {
            // Unchecks and hides every slot so nothing from an earlier visit shows before UpdateUI
            // fills the first page.
            foreach (TransparentLabel tlabel in labelArray)
            {
                tlabel.Visible = false;
            }

            foreach (ImageToggleButton tbutton in buttonArray)
            {
                tbutton.Checked = false;
                tbutton.Visible = false;
            }

            if (MyController != null)
            {
                MyController.Init();
                numAllOpts = MyController.GetNumOptions();
                // Arrows appear once there are 21 or more options; with exactly 21 both appear but
                // UpdateUI disables both.
                if (maxOptionsInOnePage <= numAllOpts)
                {
                    ArrowPrevious.Visible = true;
                    ArrowNext.Visible = true;
                }
                else
                {
                    ArrowPrevious.Visible = false;
                    ArrowNext.Visible = false;
                }
            }
            thisPageID = 0;
            // A new array drops any selection from an earlier visit.
            CheckBoxStatus = new bool[numAllOpts];
            int index;
            for (index = 0; index < numAllOpts; index++)
            {
                CheckBoxStatus[index] = false;
            }

            // Draws the first page, then runs the disk check right away instead of waiting for the
            // timer.
            UpdateUI();
            updateDiskUI();
        }
        #endregion

        #region Designer
        #region Designer generated code
        // --------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        // --------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button4 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button5 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.button6 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button7 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button8 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ArrowPrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ArrowNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.diskSpacePercentage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.diskSpaceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button14 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label14 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button13 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label13 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button12 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label12 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button11 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label11 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button10 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label10 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button9 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label9 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button21 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label21 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button20 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label20 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button19 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label19 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button18 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label18 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button17 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label17 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button16 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label16 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.button15 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.label15 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.DatabaseKey = "OPTION1";
            this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.IdentifierForControl = null;
            this.label1.Location = new System.Drawing.Point(449, 223);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 39);
            this.label1.StaticContentControl = true;
            this.label1.TabIndex = 2;
            this.label1.Text = "label";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TextAlignLocked = false;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = "OPTION1";
            this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = 255;
            this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button1
            // 
            this.button1.Checked = false;
            this.button1.DatabaseKey = "Common.CheckboxSetup";
            this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button1.Hilighted = false;
            this.button1.IdentifierForControl = null;
            this.button1.Location = new System.Drawing.Point(389, 213);
            this.button1.Name = "button1";
            this.button1.SecureLogging = false;
            this.button1.Size = new System.Drawing.Size(55, 55);
            this.button1.StaticContentControl = true;
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = null;
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = 255;
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.DatabaseKey = "OPTION2";
            this.label2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.IdentifierForControl = null;
            this.label2.Location = new System.Drawing.Point(449, 309);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(148, 39);
            this.label2.StaticContentControl = true;
            this.label2.TabIndex = 4;
            this.label2.Text = "label";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.TextAlignLocked = false;
            this.label2.TextColorKey = null;
            this.label2.TextDatabaseKey = "OPTION2";
            this.label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label2.TextMargin = 0;
            this.label2.TextOpacity = 255;
            this.label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label2.TextUseParentText = true;
            this.label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button2
            // 
            this.button2.Checked = false;
            this.button2.DatabaseKey = "Common.CheckboxSetup";
            this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button2.Hilighted = false;
            this.button2.IdentifierForControl = null;
            this.button2.Location = new System.Drawing.Point(389, 299);
            this.button2.Name = "button2";
            this.button2.SecureLogging = false;
            this.button2.Size = new System.Drawing.Size(55, 55);
            this.button2.StaticContentControl = true;
            this.button2.TabIndex = 3;
            this.button2.Text = "button2";
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = null;
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = 255;
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label3
            // 
            this.label3.DatabaseKey = "OPTION3";
            this.label3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.IdentifierForControl = null;
            this.label3.Location = new System.Drawing.Point(449, 395);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(148, 39);
            this.label3.StaticContentControl = true;
            this.label3.TabIndex = 6;
            this.label3.Text = "label";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.TextAlignLocked = false;
            this.label3.TextColorKey = null;
            this.label3.TextDatabaseKey = "OPTION3";
            this.label3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label3.TextMargin = 0;
            this.label3.TextOpacity = 255;
            this.label3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label3.TextUseParentText = true;
            this.label3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button3
            // 
            this.button3.Checked = false;
            this.button3.DatabaseKey = "Common.CheckboxSetup";
            this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button3.Hilighted = false;
            this.button3.IdentifierForControl = null;
            this.button3.Location = new System.Drawing.Point(389, 385);
            this.button3.Name = "button3";
            this.button3.SecureLogging = false;
            this.button3.Size = new System.Drawing.Size(55, 55);
            this.button3.StaticContentControl = true;
            this.button3.TabIndex = 5;
            this.button3.Text = "button3";
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = null;
            this.button3.TextDatabaseKey = null;
            this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = 255;
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label4
            // 
            this.label4.DatabaseKey = "OPTION4";
            this.label4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.IdentifierForControl = null;
            this.label4.Location = new System.Drawing.Point(449, 481);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(148, 39);
            this.label4.StaticContentControl = true;
            this.label4.TabIndex = 8;
            this.label4.Text = "label";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.TextAlignLocked = false;
            this.label4.TextColorKey = null;
            this.label4.TextDatabaseKey = "OPTION4";
            this.label4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label4.TextMargin = 0;
            this.label4.TextOpacity = 255;
            this.label4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label4.TextUseParentText = true;
            this.label4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button4
            // 
            this.button4.Checked = false;
            this.button4.DatabaseKey = "Common.CheckboxSetup";
            this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button4.Hilighted = false;
            this.button4.IdentifierForControl = null;
            this.button4.Location = new System.Drawing.Point(389, 471);
            this.button4.Name = "button4";
            this.button4.SecureLogging = false;
            this.button4.Size = new System.Drawing.Size(55, 55);
            this.button4.StaticContentControl = true;
            this.button4.TabIndex = 7;
            this.button4.Text = "button4";
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = null;
            this.button4.TextDatabaseKey = null;
            this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = 255;
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label5
            // 
            this.label5.DatabaseKey = "OPTION5";
            this.label5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.IdentifierForControl = null;
            this.label5.Location = new System.Drawing.Point(449, 568);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(148, 39);
            this.label5.StaticContentControl = true;
            this.label5.TabIndex = 10;
            this.label5.Text = "label";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.TextAlignLocked = false;
            this.label5.TextColorKey = null;
            this.label5.TextDatabaseKey = "OPTION5";
            this.label5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label5.TextMargin = 0;
            this.label5.TextOpacity = 255;
            this.label5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label5.TextUseParentText = true;
            this.label5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button5
            // 
            this.button5.Checked = false;
            this.button5.DatabaseKey = "Common.CheckboxSetup";
            this.button5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button5.Hilighted = false;
            this.button5.IdentifierForControl = null;
            this.button5.Location = new System.Drawing.Point(389, 558);
            this.button5.Name = "button5";
            this.button5.SecureLogging = false;
            this.button5.Size = new System.Drawing.Size(55, 55);
            this.button5.StaticContentControl = true;
            this.button5.TabIndex = 9;
            this.button5.Text = "button5";
            this.button5.TextAlignLocked = false;
            this.button5.TextColorKey = null;
            this.button5.TextDatabaseKey = null;
            this.button5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button5.TextMargin = 0;
            this.button5.TextOpacity = 255;
            this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button5.TextUseParentText = false;
            this.button5.Trimming = System.Drawing.StringTrimming.Word;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Checked = false;
            this.button6.DatabaseKey = "Common.CheckboxSetup";
            this.button6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button6.Hilighted = false;
            this.button6.IdentifierForControl = null;
            this.button6.Location = new System.Drawing.Point(389, 644);
            this.button6.Name = "button6";
            this.button6.SecureLogging = false;
            this.button6.Size = new System.Drawing.Size(55, 55);
            this.button6.StaticContentControl = true;
            this.button6.TabIndex = 11;
            this.button6.Text = "button6";
            this.button6.TextAlignLocked = false;
            this.button6.TextColorKey = null;
            this.button6.TextDatabaseKey = null;
            this.button6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button6.TextMargin = 0;
            this.button6.TextOpacity = 255;
            this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button6.TextUseParentText = false;
            this.button6.Trimming = System.Drawing.StringTrimming.Word;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // label6
            // 
            this.label6.DatabaseKey = "OPTION6";
            this.label6.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.IdentifierForControl = null;
            this.label6.Location = new System.Drawing.Point(449, 654);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(148, 39);
            this.label6.StaticContentControl = true;
            this.label6.TabIndex = 12;
            this.label6.Text = "label";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.TextAlignLocked = false;
            this.label6.TextColorKey = null;
            this.label6.TextDatabaseKey = "OPTION6";
            this.label6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label6.TextMargin = 0;
            this.label6.TextOpacity = 255;
            this.label6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label6.TextUseParentText = true;
            this.label6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button7
            // 
            this.button7.Checked = false;
            this.button7.DatabaseKey = "Common.CheckboxSetup";
            this.button7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button7.Hilighted = false;
            this.button7.IdentifierForControl = null;
            this.button7.Location = new System.Drawing.Point(389, 730);
            this.button7.Name = "button7";
            this.button7.SecureLogging = false;
            this.button7.Size = new System.Drawing.Size(55, 55);
            this.button7.StaticContentControl = true;
            this.button7.TabIndex = 13;
            this.button7.Text = "button7";
            this.button7.TextAlignLocked = false;
            this.button7.TextColorKey = null;
            this.button7.TextDatabaseKey = null;
            this.button7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button7.TextMargin = 0;
            this.button7.TextOpacity = 255;
            this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button7.TextUseParentText = false;
            this.button7.Trimming = System.Drawing.StringTrimming.Word;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // label7
            // 
            this.label7.DatabaseKey = "OPTION7";
            this.label7.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.IdentifierForControl = null;
            this.label7.Location = new System.Drawing.Point(449, 740);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(148, 39);
            this.label7.StaticContentControl = true;
            this.label7.TabIndex = 14;
            this.label7.Text = "label";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.TextAlignLocked = false;
            this.label7.TextColorKey = null;
            this.label7.TextDatabaseKey = "OPTION7";
            this.label7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label7.TextMargin = 0;
            this.label7.TextOpacity = 255;
            this.label7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label7.TextUseParentText = true;
            this.label7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button8
            // 
            this.button8.Checked = false;
            this.button8.DatabaseKey = "Common.CheckboxSetup";
            this.button8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button8.Hilighted = false;
            this.button8.IdentifierForControl = null;
            this.button8.Location = new System.Drawing.Point(608, 213);
            this.button8.Name = "button8";
            this.button8.SecureLogging = false;
            this.button8.Size = new System.Drawing.Size(55, 55);
            this.button8.StaticContentControl = true;
            this.button8.TabIndex = 15;
            this.button8.Text = "button8";
            this.button8.TextAlignLocked = false;
            this.button8.TextColorKey = null;
            this.button8.TextDatabaseKey = null;
            this.button8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button8.TextMargin = 0;
            this.button8.TextOpacity = 255;
            this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button8.TextUseParentText = false;
            this.button8.Trimming = System.Drawing.StringTrimming.Word;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // label8
            // 
            this.label8.DatabaseKey = "OPTION8";
            this.label8.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.IdentifierForControl = null;
            this.label8.Location = new System.Drawing.Point(668, 223);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(148, 39);
            this.label8.StaticContentControl = true;
            this.label8.TabIndex = 16;
            this.label8.Text = "label";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label8.TextAlignLocked = false;
            this.label8.TextColorKey = null;
            this.label8.TextDatabaseKey = "OPTION8";
            this.label8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label8.TextMargin = 0;
            this.label8.TextOpacity = 255;
            this.label8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label8.TextUseParentText = true;
            this.label8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ArrowPrevious
            // 
            this.ArrowPrevious.DatabaseKey = "Common.LongArrowPrev";
            this.ArrowPrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.ArrowPrevious.Hilighted = false;
            this.ArrowPrevious.IdentifierForControl = null;
            this.ArrowPrevious.Location = new System.Drawing.Point(164, 799);
            this.ArrowPrevious.Name = "ArrowPrevious";
            this.ArrowPrevious.SecureLogging = false;
            this.ArrowPrevious.Size = new System.Drawing.Size(76, 56);
            this.ArrowPrevious.StaticContentControl = true;
            this.ArrowPrevious.TabIndex = 18;
            this.ArrowPrevious.Text = "ArrowPrevious";
            this.ArrowPrevious.TextAlignLocked = false;
            this.ArrowPrevious.TextColorKey = null;
            this.ArrowPrevious.TextDatabaseKey = null;
            this.ArrowPrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.ArrowPrevious.TextMargin = 0;
            this.ArrowPrevious.TextOpacity = 255;
            this.ArrowPrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ArrowPrevious.TextUseParentText = false;
            this.ArrowPrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.ArrowPrevious.Click += new System.EventHandler(this.ArrowPrevious_Click);
            // 
            // ArrowNext
            // 
            this.ArrowNext.DatabaseKey = "Common.LongArrowNext";
            this.ArrowNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.ArrowNext.Hilighted = false;
            this.ArrowNext.IdentifierForControl = null;
            this.ArrowNext.Location = new System.Drawing.Point(1173, 799);
            this.ArrowNext.Name = "ArrowNext";
            this.ArrowNext.SecureLogging = false;
            this.ArrowNext.Size = new System.Drawing.Size(76, 56);
            this.ArrowNext.StaticContentControl = true;
            this.ArrowNext.TabIndex = 17;
            this.ArrowNext.Text = "ArrowNext";
            this.ArrowNext.TextAlignLocked = false;
            this.ArrowNext.TextColorKey = null;
            this.ArrowNext.TextDatabaseKey = null;
            this.ArrowNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.ArrowNext.TextMargin = 0;
            this.ArrowNext.TextOpacity = 255;
            this.ArrowNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ArrowNext.TextUseParentText = false;
            this.ArrowNext.Trimming = System.Drawing.StringTrimming.Word;
            this.ArrowNext.Click += new System.EventHandler(this.ArrowNext_Click);
            // 
            // diskSpacePercentage
            // 
            this.diskSpacePercentage.DatabaseKey = null;
            this.diskSpacePercentage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.diskSpacePercentage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unknown;
            this.diskSpacePercentage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
            this.diskSpacePercentage.IdentifierForControl = null;
            this.diskSpacePercentage.Location = new System.Drawing.Point(1674, 726);
            this.diskSpacePercentage.Name = "diskSpacePercentage";
            this.diskSpacePercentage.Size = new System.Drawing.Size(115, 41);
            this.diskSpacePercentage.StaticContentControl = true;
            this.diskSpacePercentage.TabIndex = 19;
            this.diskSpacePercentage.Text = "label";
            this.diskSpacePercentage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.diskSpacePercentage.TextAlignLocked = false;
            this.diskSpacePercentage.TextColorKey = "Dialog.ButtonText";
            this.diskSpacePercentage.TextDatabaseKey = null;
            this.diskSpacePercentage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unknown;
            this.diskSpacePercentage.TextMargin = 0;
            this.diskSpacePercentage.TextOpacity = 255;
            this.diskSpacePercentage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diskSpacePercentage.TextUseParentText = true;
            this.diskSpacePercentage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // diskSpaceLabel
            // 
            this.diskSpaceLabel.DatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.diskSpaceLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.diskSpaceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DontResize;
            this.diskSpaceLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
            this.diskSpaceLabel.IdentifierForControl = null;
            this.diskSpaceLabel.Location = new System.Drawing.Point(1595, 667);
            this.diskSpaceLabel.Name = "diskSpaceLabel";
            this.diskSpaceLabel.Size = new System.Drawing.Size(272, 52);
            this.diskSpaceLabel.StaticContentControl = true;
            this.diskSpaceLabel.TabIndex = 20;
            this.diskSpaceLabel.Text = "[Disk Space Usage]";
            this.diskSpaceLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.diskSpaceLabel.TextAlignLocked = false;
            this.diskSpaceLabel.TextColorKey = null;
            this.diskSpaceLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
            this.diskSpaceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DontResize;
            this.diskSpaceLabel.TextMargin = 0;
            this.diskSpaceLabel.TextOpacity = 255;
            this.diskSpaceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.diskSpaceLabel.TextUseParentText = true;
            this.diskSpaceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button14
            // 
            this.button14.Checked = false;
            this.button14.DatabaseKey = "Common.CheckboxSetup";
            this.button14.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button14.Hilighted = false;
            this.button14.IdentifierForControl = null;
            this.button14.Location = new System.Drawing.Point(608, 730);
            this.button14.Name = "button14";
            this.button14.SecureLogging = false;
            this.button14.Size = new System.Drawing.Size(55, 55);
            this.button14.StaticContentControl = true;
            this.button14.TabIndex = 31;
            this.button14.Text = "button14";
            this.button14.TextAlignLocked = false;
            this.button14.TextColorKey = null;
            this.button14.TextDatabaseKey = null;
            this.button14.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button14.TextMargin = 0;
            this.button14.TextOpacity = 255;
            this.button14.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button14.TextUseParentText = false;
            this.button14.Trimming = System.Drawing.StringTrimming.Word;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // label14
            // 
            this.label14.DatabaseKey = "OPTION14";
            this.label14.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label14.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.IdentifierForControl = null;
            this.label14.Location = new System.Drawing.Point(668, 740);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(148, 39);
            this.label14.StaticContentControl = true;
            this.label14.TabIndex = 32;
            this.label14.Text = "label";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label14.TextAlignLocked = false;
            this.label14.TextColorKey = null;
            this.label14.TextDatabaseKey = "OPTION14";
            this.label14.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label14.TextMargin = 0;
            this.label14.TextOpacity = 255;
            this.label14.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label14.TextUseParentText = true;
            this.label14.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button13
            // 
            this.button13.Checked = false;
            this.button13.DatabaseKey = "Common.CheckboxSetup";
            this.button13.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button13.Hilighted = false;
            this.button13.IdentifierForControl = null;
            this.button13.Location = new System.Drawing.Point(608, 644);
            this.button13.Name = "button13";
            this.button13.SecureLogging = false;
            this.button13.Size = new System.Drawing.Size(55, 55);
            this.button13.StaticContentControl = true;
            this.button13.TabIndex = 29;
            this.button13.Text = "button13";
            this.button13.TextAlignLocked = false;
            this.button13.TextColorKey = null;
            this.button13.TextDatabaseKey = null;
            this.button13.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button13.TextMargin = 0;
            this.button13.TextOpacity = 255;
            this.button13.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button13.TextUseParentText = false;
            this.button13.Trimming = System.Drawing.StringTrimming.Word;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // label13
            // 
            this.label13.DatabaseKey = "OPTION13";
            this.label13.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label13.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.IdentifierForControl = null;
            this.label13.Location = new System.Drawing.Point(668, 654);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(148, 39);
            this.label13.StaticContentControl = true;
            this.label13.TabIndex = 30;
            this.label13.Text = "label";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label13.TextAlignLocked = false;
            this.label13.TextColorKey = null;
            this.label13.TextDatabaseKey = "OPTION13";
            this.label13.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label13.TextMargin = 0;
            this.label13.TextOpacity = 255;
            this.label13.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label13.TextUseParentText = true;
            this.label13.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button12
            // 
            this.button12.Checked = false;
            this.button12.DatabaseKey = "Common.CheckboxSetup";
            this.button12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button12.Hilighted = false;
            this.button12.IdentifierForControl = null;
            this.button12.Location = new System.Drawing.Point(608, 558);
            this.button12.Name = "button12";
            this.button12.SecureLogging = false;
            this.button12.Size = new System.Drawing.Size(55, 55);
            this.button12.StaticContentControl = true;
            this.button12.TabIndex = 27;
            this.button12.Text = "button12";
            this.button12.TextAlignLocked = false;
            this.button12.TextColorKey = null;
            this.button12.TextDatabaseKey = null;
            this.button12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button12.TextMargin = 0;
            this.button12.TextOpacity = 255;
            this.button12.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button12.TextUseParentText = false;
            this.button12.Trimming = System.Drawing.StringTrimming.Word;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // label12
            // 
            this.label12.DatabaseKey = "OPTION12";
            this.label12.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.IdentifierForControl = null;
            this.label12.Location = new System.Drawing.Point(668, 568);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(148, 39);
            this.label12.StaticContentControl = true;
            this.label12.TabIndex = 28;
            this.label12.Text = "label";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label12.TextAlignLocked = false;
            this.label12.TextColorKey = null;
            this.label12.TextDatabaseKey = "OPTION12";
            this.label12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label12.TextMargin = 0;
            this.label12.TextOpacity = 255;
            this.label12.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label12.TextUseParentText = true;
            this.label12.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button11
            // 
            this.button11.Checked = false;
            this.button11.DatabaseKey = "Common.CheckboxSetup";
            this.button11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button11.Hilighted = false;
            this.button11.IdentifierForControl = null;
            this.button11.Location = new System.Drawing.Point(608, 471);
            this.button11.Name = "button11";
            this.button11.SecureLogging = false;
            this.button11.Size = new System.Drawing.Size(55, 55);
            this.button11.StaticContentControl = true;
            this.button11.TabIndex = 25;
            this.button11.Text = "button11";
            this.button11.TextAlignLocked = false;
            this.button11.TextColorKey = null;
            this.button11.TextDatabaseKey = null;
            this.button11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button11.TextMargin = 0;
            this.button11.TextOpacity = 255;
            this.button11.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button11.TextUseParentText = false;
            this.button11.Trimming = System.Drawing.StringTrimming.Word;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // label11
            // 
            this.label11.DatabaseKey = "OPTION11";
            this.label11.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.IdentifierForControl = null;
            this.label11.Location = new System.Drawing.Point(668, 481);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(148, 39);
            this.label11.StaticContentControl = true;
            this.label11.TabIndex = 26;
            this.label11.Text = "label";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label11.TextAlignLocked = false;
            this.label11.TextColorKey = null;
            this.label11.TextDatabaseKey = "OPTION11";
            this.label11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label11.TextMargin = 0;
            this.label11.TextOpacity = 255;
            this.label11.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label11.TextUseParentText = true;
            this.label11.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button10
            // 
            this.button10.Checked = false;
            this.button10.DatabaseKey = "Common.CheckboxSetup";
            this.button10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button10.Hilighted = false;
            this.button10.IdentifierForControl = null;
            this.button10.Location = new System.Drawing.Point(608, 385);
            this.button10.Name = "button10";
            this.button10.SecureLogging = false;
            this.button10.Size = new System.Drawing.Size(55, 55);
            this.button10.StaticContentControl = true;
            this.button10.TabIndex = 23;
            this.button10.Text = "button10";
            this.button10.TextAlignLocked = false;
            this.button10.TextColorKey = null;
            this.button10.TextDatabaseKey = null;
            this.button10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button10.TextMargin = 0;
            this.button10.TextOpacity = 255;
            this.button10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button10.TextUseParentText = false;
            this.button10.Trimming = System.Drawing.StringTrimming.Word;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // label10
            // 
            this.label10.DatabaseKey = "OPTION10";
            this.label10.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.IdentifierForControl = null;
            this.label10.Location = new System.Drawing.Point(668, 395);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(148, 39);
            this.label10.StaticContentControl = true;
            this.label10.TabIndex = 24;
            this.label10.Text = "label";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label10.TextAlignLocked = false;
            this.label10.TextColorKey = null;
            this.label10.TextDatabaseKey = "OPTION10";
            this.label10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label10.TextMargin = 0;
            this.label10.TextOpacity = 255;
            this.label10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label10.TextUseParentText = true;
            this.label10.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button9
            // 
            this.button9.Checked = false;
            this.button9.DatabaseKey = "Common.CheckboxSetup";
            this.button9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button9.Hilighted = false;
            this.button9.IdentifierForControl = null;
            this.button9.Location = new System.Drawing.Point(608, 299);
            this.button9.Name = "button9";
            this.button9.SecureLogging = false;
            this.button9.Size = new System.Drawing.Size(55, 55);
            this.button9.StaticContentControl = true;
            this.button9.TabIndex = 21;
            this.button9.Text = "button9";
            this.button9.TextAlignLocked = false;
            this.button9.TextColorKey = null;
            this.button9.TextDatabaseKey = null;
            this.button9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button9.TextMargin = 0;
            this.button9.TextOpacity = 255;
            this.button9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button9.TextUseParentText = false;
            this.button9.Trimming = System.Drawing.StringTrimming.Word;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // label9
            // 
            this.label9.DatabaseKey = "OPTION9";
            this.label9.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.IdentifierForControl = null;
            this.label9.Location = new System.Drawing.Point(668, 309);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(148, 39);
            this.label9.StaticContentControl = true;
            this.label9.TabIndex = 22;
            this.label9.Text = "label";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label9.TextAlignLocked = false;
            this.label9.TextColorKey = null;
            this.label9.TextDatabaseKey = "OPTION9";
            this.label9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label9.TextMargin = 0;
            this.label9.TextOpacity = 255;
            this.label9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label9.TextUseParentText = true;
            this.label9.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button21
            // 
            this.button21.Checked = false;
            this.button21.DatabaseKey = "Common.CheckboxSetup";
            this.button21.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button21.Hilighted = false;
            this.button21.IdentifierForControl = null;
            this.button21.Location = new System.Drawing.Point(826, 730);
            this.button21.Name = "button21";
            this.button21.SecureLogging = false;
            this.button21.Size = new System.Drawing.Size(55, 55);
            this.button21.StaticContentControl = true;
            this.button21.TabIndex = 45;
            this.button21.Text = "imageToggleButton1";
            this.button21.TextAlignLocked = false;
            this.button21.TextColorKey = null;
            this.button21.TextDatabaseKey = null;
            this.button21.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button21.TextMargin = 0;
            this.button21.TextOpacity = 255;
            this.button21.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button21.TextUseParentText = false;
            this.button21.Trimming = System.Drawing.StringTrimming.Word;
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // label21
            // 
            this.label21.DatabaseKey = "OPTION21";
            this.label21.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label21.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.IdentifierForControl = null;
            this.label21.Location = new System.Drawing.Point(886, 740);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(148, 39);
            this.label21.StaticContentControl = true;
            this.label21.TabIndex = 46;
            this.label21.Text = "label";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label21.TextAlignLocked = false;
            this.label21.TextColorKey = null;
            this.label21.TextDatabaseKey = "OPTION21";
            this.label21.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label21.TextMargin = 0;
            this.label21.TextOpacity = 255;
            this.label21.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label21.TextUseParentText = true;
            this.label21.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button20
            // 
            this.button20.Checked = false;
            this.button20.DatabaseKey = "Common.CheckboxSetup";
            this.button20.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button20.Hilighted = false;
            this.button20.IdentifierForControl = null;
            this.button20.Location = new System.Drawing.Point(826, 644);
            this.button20.Name = "button20";
            this.button20.SecureLogging = false;
            this.button20.Size = new System.Drawing.Size(55, 55);
            this.button20.StaticContentControl = true;
            this.button20.TabIndex = 43;
            this.button20.Text = "imageToggleButton2";
            this.button20.TextAlignLocked = false;
            this.button20.TextColorKey = null;
            this.button20.TextDatabaseKey = null;
            this.button20.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button20.TextMargin = 0;
            this.button20.TextOpacity = 255;
            this.button20.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button20.TextUseParentText = false;
            this.button20.Trimming = System.Drawing.StringTrimming.Word;
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // label20
            // 
            this.label20.DatabaseKey = "OPTION20";
            this.label20.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label20.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.IdentifierForControl = null;
            this.label20.Location = new System.Drawing.Point(886, 654);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(148, 39);
            this.label20.StaticContentControl = true;
            this.label20.TabIndex = 44;
            this.label20.Text = "label";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label20.TextAlignLocked = false;
            this.label20.TextColorKey = null;
            this.label20.TextDatabaseKey = "OPTION20";
            this.label20.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label20.TextMargin = 0;
            this.label20.TextOpacity = 255;
            this.label20.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label20.TextUseParentText = true;
            this.label20.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button19
            // 
            this.button19.Checked = false;
            this.button19.DatabaseKey = "Common.CheckboxSetup";
            this.button19.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button19.Hilighted = false;
            this.button19.IdentifierForControl = null;
            this.button19.Location = new System.Drawing.Point(826, 558);
            this.button19.Name = "button19";
            this.button19.SecureLogging = false;
            this.button19.Size = new System.Drawing.Size(55, 55);
            this.button19.StaticContentControl = true;
            this.button19.TabIndex = 41;
            this.button19.Text = "imageToggleButton3";
            this.button19.TextAlignLocked = false;
            this.button19.TextColorKey = null;
            this.button19.TextDatabaseKey = null;
            this.button19.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button19.TextMargin = 0;
            this.button19.TextOpacity = 255;
            this.button19.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button19.TextUseParentText = false;
            this.button19.Trimming = System.Drawing.StringTrimming.Word;
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // label19
            // 
            this.label19.DatabaseKey = "OPTION19";
            this.label19.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label19.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.IdentifierForControl = null;
            this.label19.Location = new System.Drawing.Point(886, 568);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(148, 39);
            this.label19.StaticContentControl = true;
            this.label19.TabIndex = 42;
            this.label19.Text = "label";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label19.TextAlignLocked = false;
            this.label19.TextColorKey = null;
            this.label19.TextDatabaseKey = "OPTION19";
            this.label19.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label19.TextMargin = 0;
            this.label19.TextOpacity = 255;
            this.label19.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label19.TextUseParentText = true;
            this.label19.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button18
            // 
            this.button18.Checked = false;
            this.button18.DatabaseKey = "Common.CheckboxSetup";
            this.button18.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button18.Hilighted = false;
            this.button18.IdentifierForControl = null;
            this.button18.Location = new System.Drawing.Point(826, 471);
            this.button18.Name = "button18";
            this.button18.SecureLogging = false;
            this.button18.Size = new System.Drawing.Size(55, 55);
            this.button18.StaticContentControl = true;
            this.button18.TabIndex = 39;
            this.button18.Text = "imageToggleButton4";
            this.button18.TextAlignLocked = false;
            this.button18.TextColorKey = null;
            this.button18.TextDatabaseKey = null;
            this.button18.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button18.TextMargin = 0;
            this.button18.TextOpacity = 255;
            this.button18.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button18.TextUseParentText = false;
            this.button18.Trimming = System.Drawing.StringTrimming.Word;
            this.button18.Click += new System.EventHandler(this.button18_Click);
            // 
            // label18
            // 
            this.label18.DatabaseKey = "OPTION18";
            this.label18.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label18.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.IdentifierForControl = null;
            this.label18.Location = new System.Drawing.Point(886, 481);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(148, 39);
            this.label18.StaticContentControl = true;
            this.label18.TabIndex = 40;
            this.label18.Text = "label";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label18.TextAlignLocked = false;
            this.label18.TextColorKey = null;
            this.label18.TextDatabaseKey = "OPTION18";
            this.label18.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label18.TextMargin = 0;
            this.label18.TextOpacity = 255;
            this.label18.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label18.TextUseParentText = true;
            this.label18.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button17
            // 
            this.button17.Checked = false;
            this.button17.DatabaseKey = "Common.CheckboxSetup";
            this.button17.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button17.Hilighted = false;
            this.button17.IdentifierForControl = null;
            this.button17.Location = new System.Drawing.Point(826, 385);
            this.button17.Name = "button17";
            this.button17.SecureLogging = false;
            this.button17.Size = new System.Drawing.Size(55, 55);
            this.button17.StaticContentControl = true;
            this.button17.TabIndex = 37;
            this.button17.Text = "imageToggleButton5";
            this.button17.TextAlignLocked = false;
            this.button17.TextColorKey = null;
            this.button17.TextDatabaseKey = null;
            this.button17.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button17.TextMargin = 0;
            this.button17.TextOpacity = 255;
            this.button17.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button17.TextUseParentText = false;
            this.button17.Trimming = System.Drawing.StringTrimming.Word;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // label17
            // 
            this.label17.DatabaseKey = "OPTION17";
            this.label17.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label17.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.IdentifierForControl = null;
            this.label17.Location = new System.Drawing.Point(886, 395);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(148, 39);
            this.label17.StaticContentControl = true;
            this.label17.TabIndex = 38;
            this.label17.Text = "label";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label17.TextAlignLocked = false;
            this.label17.TextColorKey = null;
            this.label17.TextDatabaseKey = "OPTION17";
            this.label17.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label17.TextMargin = 0;
            this.label17.TextOpacity = 255;
            this.label17.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label17.TextUseParentText = true;
            this.label17.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button16
            // 
            this.button16.Checked = false;
            this.button16.DatabaseKey = "Common.CheckboxSetup";
            this.button16.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button16.Hilighted = false;
            this.button16.IdentifierForControl = null;
            this.button16.Location = new System.Drawing.Point(826, 299);
            this.button16.Name = "button16";
            this.button16.SecureLogging = false;
            this.button16.Size = new System.Drawing.Size(55, 55);
            this.button16.StaticContentControl = true;
            this.button16.TabIndex = 35;
            this.button16.Text = null;
            this.button16.TextAlignLocked = false;
            this.button16.TextColorKey = null;
            this.button16.TextDatabaseKey = null;
            this.button16.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button16.TextMargin = 0;
            this.button16.TextOpacity = 255;
            this.button16.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button16.TextUseParentText = false;
            this.button16.Trimming = System.Drawing.StringTrimming.Word;
            this.button16.Click += new System.EventHandler(this.button16_Click);
            // 
            // label16
            // 
            this.label16.DatabaseKey = "OPTION16";
            this.label16.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label16.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.IdentifierForControl = null;
            this.label16.Location = new System.Drawing.Point(886, 309);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(148, 39);
            this.label16.StaticContentControl = true;
            this.label16.TabIndex = 36;
            this.label16.Text = "label";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label16.TextAlignLocked = false;
            this.label16.TextColorKey = null;
            this.label16.TextDatabaseKey = "OPTION16";
            this.label16.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label16.TextMargin = 0;
            this.label16.TextOpacity = 255;
            this.label16.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label16.TextUseParentText = true;
            this.label16.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // button15
            // 
            this.button15.Checked = false;
            this.button15.DatabaseKey = "Common.CheckboxSetup";
            this.button15.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button15.Hilighted = false;
            this.button15.IdentifierForControl = null;
            this.button15.Location = new System.Drawing.Point(826, 213);
            this.button15.Name = "button15";
            this.button15.SecureLogging = false;
            this.button15.Size = new System.Drawing.Size(55, 55);
            this.button15.StaticContentControl = true;
            this.button15.TabIndex = 33;
            this.button15.Text = null;
            this.button15.TextAlignLocked = false;
            this.button15.TextColorKey = null;
            this.button15.TextDatabaseKey = null;
            this.button15.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.button15.TextMargin = 0;
            this.button15.TextOpacity = 255;
            this.button15.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button15.TextUseParentText = false;
            this.button15.Trimming = System.Drawing.StringTrimming.Word;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // label15
            // 
            this.label15.DatabaseKey = "OPTION15";
            this.label15.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label15.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.IdentifierForControl = null;
            this.label15.Location = new System.Drawing.Point(886, 223);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(148, 39);
            this.label15.StaticContentControl = true;
            this.label15.TabIndex = 34;
            this.label15.Text = "label";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label15.TextAlignLocked = false;
            this.label15.TextColorKey = null;
            this.label15.TextDatabaseKey = "OPTION15";
            this.label15.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.label15.TextMargin = 0;
            this.label15.TextOpacity = 255;
            this.label15.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label15.TextUseParentText = true;
            this.label15.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSelectLanguageBordersToDeleteXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.diskSpacePercentage);
            this.Controls.Add(this.button21);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.button20);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.button19);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.button18);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.button17);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.button16);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.button14);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.button13);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.diskSpaceLabel);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ArrowPrevious);
            this.Controls.Add(this.ArrowNext);
            this.MessageTextKey = "FormSelectLanguageBordersToDelete.Message";
            this.Name = "FormSelectLanguageBordersToDeleteXL";
            this.Text = "FormPaymentOptions";
            this.Controls.SetChildIndex(this.ArrowNext, 0);
            this.Controls.SetChildIndex(this.ArrowPrevious, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.button3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.button5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.button6, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.button7, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.button8, 0);
            this.Controls.SetChildIndex(this.diskSpaceLabel, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.button9, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.button10, 0);
            this.Controls.SetChildIndex(this.label11, 0);
            this.Controls.SetChildIndex(this.button11, 0);
            this.Controls.SetChildIndex(this.label12, 0);
            this.Controls.SetChildIndex(this.button12, 0);
            this.Controls.SetChildIndex(this.label13, 0);
            this.Controls.SetChildIndex(this.button13, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.button14, 0);
            this.Controls.SetChildIndex(this.label15, 0);
            this.Controls.SetChildIndex(this.button15, 0);
            this.Controls.SetChildIndex(this.label16, 0);
            this.Controls.SetChildIndex(this.button16, 0);
            this.Controls.SetChildIndex(this.label17, 0);
            this.Controls.SetChildIndex(this.button17, 0);
            this.Controls.SetChildIndex(this.label18, 0);
            this.Controls.SetChildIndex(this.button18, 0);
            this.Controls.SetChildIndex(this.label19, 0);
            this.Controls.SetChildIndex(this.button19, 0);
            this.Controls.SetChildIndex(this.label20, 0);
            this.Controls.SetChildIndex(this.button20, 0);
            this.Controls.SetChildIndex(this.label21, 0);
            this.Controls.SetChildIndex(this.button21, 0);
            this.Controls.SetChildIndex(this.diskSpacePercentage, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Each of the 21 toggle handlers does the same thing; the toggle's new state is read back
        /// from the button itself.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button5_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button7_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button8_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button9_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button10_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button12_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button13_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button14_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button15_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button16_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button17_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button18_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button19_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button20_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void button21_Click(object sender, EventArgs e)
        {
            SetCheckBoxStatus();
        }

        private void ArrowPrevious_Click(object sender, EventArgs e)
        {
            // Previous is disabled on the first page, and UpdateUI clamps a negative offset back
            // to 0 anyway.
            thisPageID -= maxOptionsInOnePage;
            UpdateUI();
        }

        private void ArrowNext_Click(object sender, EventArgs e)
        {
            // UpdateUI clamps an offset past the last page back to lastPageID.
            thisPageID += maxOptionsInOnePage;
            UpdateUI();
        }
        #endregion
    }
}
