/*
 * Walks a technician through matching each unlocated printer to its slot in a cabinet grid drawn
 * as toggle buttons. On activation it reads the cabinet layout and the unlocated printer names
 * from the controller, then a short timer starts the print sequence. For each printer in turn it
 * sends a print through the controller and waits for OnPrintComplete. It then enables only the
 * slots of that printer's device type, records the touched slot and moves to the next printer.
 * After the last printer it either re-audits and runs again (when an occupied slot was
 * overwritten) or reveals the Save action. Cleanup must run before leaving the screen so the timer
 * and the print-complete subscription do not outlive it.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.CommonForms;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.Views.Printer;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormSetupTowerLocate : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        private const int COLUMN_LIMIT = 5;
        private const int ROW_LIMIT = 3;
        private const int PadWidth = 4;
        private const int PadHeight = 4;
        /// <summary>
        /// Block sizes are the size of one slot button; Move sizes are the step between
        /// neighbouring slots, 4 pixels larger so a gap is left. CreateLocationButton repeats these
        /// values as literals.
        /// </summary>
        private const int BlockWidth = 0x67;
        private const int BlockHeight = 0x7b;
        private const int MoveWidth = 0x6b;
        private const int MoveHeight = 0x7f;
        /// <summary>
        /// Jagged array indexed [column][row], each entry a device type string such as "6x" or
        /// "8x". It is copied from the controller on each activation.
        /// </summary>
        private string[][] CabinetConfig;
        /// <summary>
        /// Has the same shape as CabinetConfig, so a button's indices are also the (column,row)
        /// Point passed to the controller.
        /// </summary>
        private ImageToggleButton[][] LocationButtons;
        /// <summary>
        /// The slot button touched most recently; after LocateDevice its text is refreshed with the
        /// serial number.
        /// </summary>
        private ImageToggleButton LastLocation;
        private RadioGroup AllLocationButtons;
        /// <summary>
        /// The (column,row) of the last touched slot; X is set to -1 when the buttons are rebuilt
        /// to mean nothing is selected yet.
        /// </summary>
        private Point LocationIndex;
        /// <summary>
        /// Subsets of the slot buttons, split by device type, so EnableMatchingLocationButtons can
        /// switch on just one type.
        /// </summary>
        private ImageToggleButton[] Buttons6x;
        private ImageToggleButton[] Buttons8x;
        /// <summary>
        /// One-shot timer: its Tick handler stops and disposes it, so BeginPrints runs once, after
        /// KioskViewActivated has returned.
        /// </summary>
        private System.Windows.Forms.Timer _kickoff;
        /// <summary>
        /// Backs ActionVisible. It is set true only when every collected printer has been placed
        /// without a rescan, or when none were unlocated.
        /// </summary>
        private bool _showSave;
        /// <summary>
        /// Set when a touch replaces a slot that already had a serial number; the displaced device
        /// must be found in a further pass.
        /// </summary>
        private bool _rescan;
        /// <summary>
        /// Physical printer names still without a location, in the dictionary's enumeration order;
        /// printerIndex selects the one currently being printed to.
        /// </summary>
        private string[] printers;
        private int printerIndex;
        private System.ComponentModel.Container components;
        private LoggingHelper _logger;
        private Panel cabinetPanel;
        private ImageBox cabinetBackgroundImage;
        private ImageButton resetButton;
        private TransparentLabel resetLabel;
        private TextField progressLog;

        public FormSetupTowerLocate(ViewSettings viewSettings) : base(viewSettings)
        {
            this.InitializeComponent();
            this._logger = new LoggingHelper("FormSetupTowerLocate");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places a slot bottom-up inside the panel. For example, with panel height 385 (0x181),
        /// slot (2,0) lands at X = 4 + 2*107 = 218 and Y = 385 - 1*127 = 258, while row 2 lands at
        /// Y = 4. Five columns end at 4 + 4*107 + 103 = 535, the panel width.
        /// </summary>
        private ImageToggleButton CreateLocationButton(string dev, Point loc)
        {
            ImageToggleButton button = new ImageToggleButton {
                Size = new Size(0x67, 0x7b),
                Location = new Point(4 + (loc.X * 0x6b), this.cabinetPanel.Height - ((loc.Y + 1) * 0x7f)),
                Tag = dev,
                DatabaseKey = "CabDev." + dev
            };
            // With serial numbers shown, a slot already holding a known device displays that
            // device's serial.
            if (this.MyController.ShowSerialNumbers)
            {
                button.Text = this.MyController.GetSerialNumber(loc);
                button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupTestLabel;
                button.TextColorKey = "FormSetupTowerLocate.SerialNumber";
            }
            button.TextUseParentText = true;
            // Only 6x and 8x slots can ever be touched; KioskViewActivated disables even these
            // until a print succeeds.
            button.Enabled = (dev == "6x") || (dev == "8x");
            button.Click += new EventHandler(this.ChangeLocation);
            this.cabinetPanel.Controls.Add(button);
            // Keeps the button above the background image, which is added to the panel first.
            button.BringToFront();
            return button;
        }

        /// <summary>
        /// Rebuilds all slot buttons from CabinetConfig and recomputes the per-type subsets and the
        /// radio group.
        /// </summary>
        private void CreateLocationButtonsFromConfig()
        {
            ImageToggleButton[] array;
            ArrayList list = new ArrayList();
            ArrayList list2 = new ArrayList();
            ArrayList list3 = new ArrayList();
            // Clear removes the background image as well, so it is added back before the buttons
            // are created on top of it.
            this.cabinetPanel.Controls.Clear();
            this.cabinetPanel.Controls.Add(this.cabinetBackgroundImage);
            int length = this.CabinetConfig.Length;
            this.LocationButtons = new ImageToggleButton[length][];
            for (int i = 0; i < this.CabinetConfig.Length; i++)
            {
                int num3 = this.CabinetConfig[i].Length;
                this.LocationButtons[i] = new ImageToggleButton[num3];
                for (int j = 0; j < this.CabinetConfig[i].Length; j++)
                {
                    this.LocationButtons[i][j] = this.CreateLocationButton(this.CabinetConfig[i][j], new Point(i, j));
                    list.Add(this.LocationButtons[i][j]);
                    if (this.CabinetConfig[i][j] == "6x")
                    {
                        list2.Add(this.LocationButtons[i][j]);
                    }
                    else if (this.CabinetConfig[i][j] == "8x")
                    {
                        list3.Add(this.LocationButtons[i][j]);
                    }
                }
            }
            this.cabinetPanel.Update();
            this.LocationIndex.X = -1;
            this.LastLocation = null;
            array = (ImageToggleButton[]) list.ToArray(typeof(ImageToggleButton));
            // All slot buttons are grouped as one RadioGroup and initialised after every button
            // exists.
            this.AllLocationButtons = new RadioGroup(array);
            this.AllLocationButtons.Initialize();
            this.Buttons6x = (ImageToggleButton[]) list2.ToArray(typeof(ImageToggleButton));
            this.Buttons8x = (ImageToggleButton[]) list3.ToArray(typeof(ImageToggleButton));
        }

        /// <summary>
        /// Start over: it wipes the controller's known locations and blanks every slot label. It
        /// then re-audits and recollects the unlocated names behind a please-wait dialog, since
        /// those calls run on the UI thread, and restarts the print sequence from the first
        /// printer.
        /// </summary>
        private void resetButton_Click(object sender, EventArgs e)
        {
            this.MyController.ForgetLocations();
            for (int i = 0; i < this.LocationButtons.Length; i++)
            {
                for (int j = 0; j < this.LocationButtons[i].Length; j++)
                {
                    // A single space rather than an empty string is used to clear the label text.
                    this.LocationButtons[i][j].Text = " ";
                    this.LocationButtons[i][j].Invalidate();
                    this.LocationButtons[i][j].Update();
                }
            }
            this.cabinetPanel.Update();
            PleaseWaitDialog dialog = new PleaseWaitDialog();
            dialog.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.PleaseWait);
            dialog.SetLabelText("Dialog.PleaseWait");
            dialog.Visible = true;
            dialog.BringToFront();
            dialog.Update();
            this.MyController.ReAudit();
            this.CollectUnlocatedPrinterNames();
            dialog.Visible = false;
            dialog.Dispose();
            dialog = null;
            this.BeginPrints();
        }

        /// <summary>
        /// Disposes the timer before starting so it cannot tick a second time.
        /// </summary>
        private void _kickoff_Tick(object sender, EventArgs e)
        {
            this._kickoff.Stop();
            this._kickoff.Dispose();
            this._kickoff = null;
            this.BeginPrints();
        }

        /// <summary>
        /// Handles a touch on a slot: it finds the button's (column,row) by a linear search,
        /// confirms before overwriting an occupied slot, records the current printer there and
        /// advances the sequence.
        /// </summary>
        private void ChangeLocation(object sender, EventArgs e)
        {
            ImageToggleButton btn = (ImageToggleButton) sender;
            bool done = false;
            for (int i = 0; !done && (i < this.LocationButtons.Length); i++)
            {
                for (int j = 0; !done && (j < this.LocationButtons[i].Length); j++)
                {
                    if (this.LocationButtons[i][j] == btn)
                    {
                        this.LocationIndex = new Point(i, j);
                        this.LastLocation = btn;
                        done = true;
                    }
                }
            }
            string serialNumber = this.MyController.GetSerialNumber(this.LocationIndex);
            // A non-empty serial means the slot already holds a located device, so the technician
            // must confirm the replacement.
            if ((serialNumber != null) && (0 < serialNumber.Length))
            {
                KioskMessageBox messageBox = new KioskMessageBox {
                    LabelDatabaseKeys = "Common.Yes,Common.No",
                    ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel",
                    MessageDatabaseKey = "FormSetupTowerLocate.ReplaceDevice",
                    BackgroundDatabaseKey = "Dialog.Background.Alert"
                };
                messageBox.ShowDialog();
                int buttonPressed = messageBox.ButtonPressed;
                messageBox.Dispose();
                messageBox = null;
                // A ButtonPressed of 1 abandons the touch: the printer stays current and its
                // matching slots stay enabled for another try.
                if (1 == buttonPressed)
                {
                    return;
                }
                this._rescan = true;
            }
            this.MyController.LocateDevice(this.printers[this.printerIndex], this.LocationIndex);
            // The log line completes the "Finding name ... awaiting touch ..." line written for
            // this printer.
            this.progressLog.Text = this.progressLog.Text + string.Format("location ({0},{1})\n", this.LocationIndex.X, this.LocationIndex.Y);
            this.progressLog.Update();
            if (this.MyController.ShowSerialNumbers)
            {
                this.LastLocation.Text = this.MyController.GetSerialNumber(this.LocationIndex);
                this.LastLocation.Update();
            }
            this.NextPrint();
        }

        private void InitializeComponent()
        {
            this.resetLabel = new TransparentLabel();
            this.resetButton = new ImageButton();
            this.cabinetPanel = new Panel();
            this.progressLog = new TextField();
            this.cabinetBackgroundImage = new ImageBox();
            this.cabinetPanel.SuspendLayout();
            base.SuspendLayout();
            this.resetLabel.DatabaseKey = "FormSetupTowerLocate.StartOver";
            this.resetLabel.Font = new Font("Arial", 10f);
            this.resetLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupTestLabel;
            this.resetLabel.ForeColor = Color.White;
            this.resetLabel.IdentifierForControl = null;
            this.resetLabel.Location = new Point(0x43, 0x267);
            this.resetLabel.Name = "resetLabel";
            this.resetLabel.OverlappedPeers = null;
            this.resetLabel.Size = new Size(0x9a, 0x38);
            this.resetLabel.StaticContentControl = true;
            this.resetLabel.TabIndex = 20;
            this.resetLabel.TextAlign = ContentAlignment.TopCenter;
            this.resetLabel.TextAlignLocked = false;
            this.resetLabel.TextColorKey = null;
            this.resetLabel.TextDatabaseKey = "FormSetupTowerLocate.StartOver";
            this.resetLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupTestLabel;
            this.resetLabel.TextMargin = 0;
            this.resetLabel.TextOpacity = 0xff;
            this.resetLabel.TextTrimming = StringTrimming.Word;
            this.resetLabel.TextUseParentText = true;
            this.resetLabel.Trimming = StringTrimming.Word;
            this.resetButton.DatabaseKey = "";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WorkflowButton;
            this.resetButton.Hilighted = false;
            this.resetButton.IdentifierForControl = null;
            this.resetButton.Location = new Point(0x73, 0x220);
            this.resetButton.Name = "resetButton";
            this.resetButton.OverlappedPeers = null;
            this.resetButton.Size = new Size(0x3a, 0x3a);
            this.resetButton.StaticContentControl = true;
            this.resetButton.TabIndex = 0x13;
            this.resetButton.Text = "imageButton1";
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = null;
            this.resetButton.TextDatabaseKey = null;
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WorkflowButton;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = 0xff;
            this.resetButton.TextTrimming = StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = StringTrimming.Word;
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new EventHandler(this.resetButton_Click);
            this.cabinetPanel.BackColor = Color.Black;
            this.cabinetPanel.Controls.Add(this.cabinetBackgroundImage);
            this.cabinetPanel.Location = new Point(0x73, 100);
            this.cabinetPanel.Name = "cabinetPanel";
            this.cabinetPanel.Size = new Size(0x217, 0x181);
            this.cabinetPanel.TabIndex = 0x15;
            this.progressLog.DatabaseKey = "Setup.LongTextField";
            this.progressLog.ForeColor = Color.White;
            this.progressLog.Location = new Point(0xff, 0x221);
            this.progressLog.Name = "progressLog";
            this.progressLog.OverlappedPeers = null;
            this.progressLog.Size = new Size(0x1ad, 0xb9);
            this.progressLog.TabIndex = 0x16;
            this.progressLog.TextAlign = ContentAlignment.TopLeft;
            this.progressLog.TextAlignLocked = false;
            this.progressLog.TextColorKey = null;
            this.progressLog.TextDatabaseKey = null;
            this.progressLog.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupTestLabel;
            this.progressLog.TextMargin = 5;
            this.progressLog.TextOpacity = 0xff;
            this.progressLog.TextTrimming = StringTrimming.Word;
            this.progressLog.TextUseParentText = true;
            this.cabinetBackgroundImage.DatabaseKey = "CabDev.WhiteBackground";
            this.cabinetBackgroundImage.Location = new Point(0, 0);
            this.cabinetBackgroundImage.Name = "cabinetBackgroundImage";
            this.cabinetBackgroundImage.OverlappedPeers = null;
            this.cabinetBackgroundImage.Size = new Size(0x217, 0x181);
            this.cabinetBackgroundImage.TabIndex = 0;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x400, 0x300);
            base.Controls.Add(this.progressLog);
            base.Controls.Add(this.cabinetPanel);
            base.Controls.Add(this.resetLabel);
            base.Controls.Add(this.resetButton);
            base.MessageTextKey = "Setup.TowerLocateInstructions";
            base.Name = "FormSetupTowerLocate";
            base.ShowInTaskbar = false;
            this.Text = "FormSetupTowerLocate";
            this.resetButton.BringToFront();
            this.resetLabel.BringToFront();
            this.cabinetPanel.BringToFront();
            this.progressLog.BringToFront();
            this.cabinetPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// EnteringForm runs first so the cabinet settings are brought up to date before
        /// CabinetConfig and Unlocated are read.
        /// </summary>
        public void KioskViewActivated()
        {
            this.MyController.EnteringForm();
            this.CabinetConfig = this.MyController.CabinetConfig;
            this.CreateLocationButtonsFromConfig();
            this.DisableAllLocationButtons();
            this.CollectUnlocatedPrinterNames();
            // With no unlocated printers the timer is never created, the sequence never starts,
            // and the Save action stays hidden here.
            if (this.printers.Length > 0)
            {
                this._kickoff = new System.Windows.Forms.Timer();
                this._kickoff.Tick += new EventHandler(this._kickoff_Tick);
                this._kickoff.Interval = 100;
                this._kickoff.Start();
            }
            else
            {
                this.progressLog.Text = "All printers have a location.";
                this.progressLog.Update();
            }
        }

        /// <summary>
        /// Cleanup runs first, so no late print completion reaches the form while the base class
        /// performs the save behind the please-wait dialog.
        /// </summary>
        public override void HandleAction()
        {
            this.Cleanup();
            PleaseWaitDialog dialog = new PleaseWaitDialog();
            dialog.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.PleaseWait);
            dialog.SetLabelText("Dialog.PleaseWait");
            dialog.Visible = true;
            dialog.BringToFront();
            dialog.Update();
            base.HandleAction();
            dialog.Visible = false;
            dialog.Dispose();
            dialog = null;
        }

        /// <summary>
        /// Like HandleAction and HandleStartOver, it unhooks the timer and print handler before
        /// navigating away.
        /// </summary>
        public override void HandlePrevious()
        {
            this.Cleanup();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            this.Cleanup();
            return base.HandleStartOver();
        }

        /// <summary>
        /// Save button is visible when all printers have a location. 
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return this._showSave;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Navigate.Save";
            }
        }

        //Build the list of physical printers whose location is not yet known.
        private void CollectUnlocatedPrinterNames()
        {
            ArrayList list = new ArrayList();
            Dictionary<string, List<CabinetSettings.DeviceInfo>> unlocated = this.MyController.Unlocated;
            foreach (KeyValuePair<string, List<CabinetSettings.DeviceInfo>> pair in unlocated)
            {
                if (pair.Value != null)
                {
                    foreach (CabinetSettings.DeviceInfo info in pair.Value)
                    {
                        list.Add(info.PhysicalPrinter);
                    }
                }
            }
            this.printers = (string[]) list.ToArray(typeof(string));
            this._logger.LogDebug("CollectUnlocatedPrinterNames: {0}", new object[] { string.Join(",", this.printers) });
        }

        /// <summary>
        /// Disable all buttons until a printer is ready for a location to be selected.
        /// </summary>
        private void DisableAllLocationButtons()
        {
            for (int i = 0; i < this.LocationButtons.Length; i++)
            {
                for (int j = 0; j < this.LocationButtons[i].Length; j++)
                {
                    this.LocationButtons[i][j].Enabled = false;
                    this.LocationButtons[i][j].Checked = false;
                }
            }
        }

        /// <summary>
        /// After print command is successful make the location buttons (of dev matching) available for selection.
        /// </summary>
        private void EnableMatchingLocationButtons(string dev)
        {
            try
            {
                this.DisableAllLocationButtons();
                ImageToggleButton[] buttonArray = null;
                if (dev == "6x")
                {
                    buttonArray = this.Buttons6x;
                }
                else if (dev == "8x")
                {
                    buttonArray = this.Buttons8x;
                }
                if (buttonArray != null)
                {
                    for (int i = 0; i < buttonArray.Length; i++)
                    {
                        buttonArray[i].Enabled = true;
                    }
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("EnableMatchingLocationButtons: {0}", new object[] { exception.ToString() });
            }
        }

        /// <summary>
        /// The print-complete event may arrive off the UI thread, so the call is re-posted through
        /// Invoke before any control is touched. On failure no slot is enabled, so the sequence
        /// does not advance until reset restarts it.
        /// </summary>
        private void PrintFinished(bool success)
        {
            if (base.InvokeRequired)
            {
                PrintCompleteHandler method = new PrintCompleteHandler(this.PrintFinished);
                object[] args = new object[] { success };
                base.Invoke(method, args);
            }
            else
            {
                if (success)
                {
                    // printerIndex still points at the printer whose print just finished, because
                    // it advances only in NextPrint after a touch.
                    string dev = this.MyController.DeviceType(this.printers[this.printerIndex]);
                    this.EnableMatchingLocationButtons(dev);
                    this.progressLog.Text = this.progressLog.Text + "awaiting touch ...";
                    this.progressLog.Update();
                }
                else
                {
                    this.progressLog.Text = this.progressLog.Text + "ERROR!";
                    this.progressLog.Update();
                }
            }
        }

        /// <summary>
        /// Removing a delegate built from the same method and target detaches the earlier
        /// subscription; removing one that is not subscribed does nothing, so Cleanup can run at
        /// any time.
        /// </summary>
        private void Cleanup()
        {
            if (this._kickoff != null)
            {
                this._kickoff.Enabled = false;
                this._kickoff.Dispose();
                this._kickoff = null;
            }
            this.MyController.OnPrintComplete -= new PrintCompleteHandler(this.PrintFinished);
        }

        /// <summary>
        /// Advances to the next printer. Past the end it unhooks the print handler, then either
        /// re-audits and runs a fresh pass when a slot was replaced, or shows Save. Otherwise it
        /// disables every slot and prints to the next printer.
        /// </summary>
        private void NextPrint()
        {
            this.printerIndex++;
            if (this.printerIndex >= this.printers.Length)
            {
                // Unsubscribed before a possible rescan, because BeginPrints subscribes again.
                this.MyController.OnPrintComplete -= new PrintCompleteHandler(this.PrintFinished);
                if (this._rescan)
                {
                    PleaseWaitDialog dialog = new PleaseWaitDialog();
                    dialog.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.PleaseWait);
                    dialog.SetLabelText("Dialog.PleaseWait");
                    dialog.Visible = true;
                    dialog.BringToFront();
                    dialog.Update();
                    this.MyController.ReAudit();
                    this.CollectUnlocatedPrinterNames();
                    dialog.Visible = false;
                    dialog.Dispose();
                    dialog = null;
                    // Cleared before BeginPrints, so the new pass finishes with Save unless
                    // another occupied slot is replaced.
                    this._rescan = false;
                    this.BeginPrints();
                }
                else
                {
                    this._showSave = true;
                    this.ConfigureContainerGuiElements();
                    this.progressLog.Text = this.progressLog.Text + "Finished.";
                }
            }
            else
            {
                this.DisableAllLocationButtons();
                this.progressLog.Text = this.progressLog.Text + "Finding " + this.printers[this.printerIndex] + " ... ";
                this.MyController.SendPrint(this.printers[this.printerIndex]);
            }
        }

        /// <summary>
        /// Starts a pass from the first collected printer and clears the progress log. With an
        /// empty list it shows Save at once instead of printing.
        /// </summary>
        private void BeginPrints()
        {
            this.progressLog.Text = "";
            this.printerIndex = 0;
            if (this.printers.Length == 0)
            {
                this._showSave = true;
                this.ConfigureContainerGuiElements();
                this.progressLog.Text = "All printers have a location.";
                this.progressLog.Update();
                return;
            }
            this.progressLog.Text = this.progressLog.Text + "Finding " + this.printers[this.printerIndex] + " ... ";
            // The handler is subscribed before SendPrint, so a completion raised during the send
            // is still received.
            this.MyController.OnPrintComplete += new PrintCompleteHandler(this.PrintFinished);
            // Slots stay disabled until PrintFinished reports success for this printer.
            this.DisableAllLocationButtons();
            this.MyController.SendPrint(this.printers[this.printerIndex]);
        }

        /// <summary>
        /// Returns null when the view's controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return (base.Controller as IController);
            }
        }

        /// <summary>
        /// Raised by the controller with the outcome of one SendPrint.
        /// </summary>
        public delegate void PrintCompleteHandler(bool success);

        /// <summary>
        /// The services this form needs from its controller. Every Point argument is a (column,row)
        /// pair using the same indices as CabinetConfig.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Check the audit on entering the form, to bring the cabinet settings up-to-date.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// The CabinetConfig is an array of columns of strings that name the device types ("6x","8x",etc.) in the layout.
            /// </summary>
            string[][] CabinetConfig { get; }
            /// <summary>
            /// Unlocated returns a dictionary of devices whose location is not yet known.
            /// </summary>
            Dictionary<string, List<CabinetSettings.DeviceInfo>> Unlocated { get; }

            /// <summary>
            /// Access to the serial number of a device from a specified location.
            /// </summary>
            string GetSerialNumber(Point location);

            /// <summary>
            /// Clear memory about locations so that a rescan can be made.
            /// </summary>
            void ForgetLocations();

            /// <summary>
            /// Ask the framework to note the location of a device to a specified location.
            /// </summary>
            void LocateDevice(string name, Point location);

            /// <summary>
            /// Ask the framework to recompute unlocated information.
            /// </summary>
            void ReAudit();

            /// <summary>
            /// Access to the type of a device, from its physical printer name
            /// </summary>
            string DeviceType(string physicalPrinter);

            /// <summary>
            /// Access to whether in the service setting serial numbers should be visible.
            /// </summary>
            bool ShowSerialNumbers { get; }

            /// <summary>
            /// Tell the framework to send a print directly to a device. Surface feedback through the OnPrintComplete event.
            /// </summary>
            void SendPrint(string physicalPrinter);

            void CancelAllPrints();

            /// <summary>
            /// Surfaces feedback on success of prints.
            /// </summary>
            event PrintCompleteHandler OnPrintComplete;
        }
    }
}
