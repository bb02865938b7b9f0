/*
 * A multi-head setup screen that shows one table row per slot, with columns for slot number, name,
 * IP address and status, and fills those rows from a network scan run by the controller. On
 * activation the view builds the rows and starts a one-shot timer, and the timer's tick starts the
 * scan. The scan reports back through three callbacks that move onto the UI thread with
 * BeginInvoke before writing a cell. Separately, the operator can type a computer name; the lookup
 * runs on a thread-pool thread and its outcome is shown through Invoke. The up and down arrows
 * move the highlighted slot, and the remove button erases that slot.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Network;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for FormSetupGroupingAdvanced.
	/// </summary>
    public partial class FormSetupGroupingAdvanced : SetupKioskFormBase, IKioskViewTransition
    {
        public FormSetupGroupingAdvanced(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The logger is used by showKeyboard to record failures from the keyboard factory or
            // the dialog.
            _logger = new LoggingHelper("FormSetupGroupingAdvanced");
        }

        #region Controller

        /// <summary>
        /// Uses an "as" cast, so it yields null if the assigned controller does not implement this
        /// interface, and any call through it then throws NullReferenceException.
        /// </summary>
        private IController MyController
        {
            get
            {
                return base.Controller as IController;
            }
        }

        public interface IController : FormSetupGrouping.IController
        {
            /// <summary>
            /// Looks up a system by name and reports through the out values whether it answered and
            /// which group it belongs to.
            /// </summary>
            void ContactSystem(string systemName, out bool found, out string group);
            /// <summary>
            /// Called with the currently highlighted slot number, which is 1-based.
            /// </summary>
            void EraseSlot(int slot);
        }

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// CreateSlotLabels must run before the timer fires, because StartScan, HighlightSlot and
        /// TTLChange all index into slotLabels.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            CreateSlotLabels();
            // A fresh activation always starts with slot 1 selected; StartScan highlights whatever
            // _slot holds.
            _slot = 1;
            //need to use a timer to kickoff the network scan
            //because the VX thread is blocked by ActiveView.Show & .Refresh
            //that are in the code that called this ViewActivated
            kickoff = new System.Windows.Forms.Timer();
            kickoff.Interval = 250;
            kickoff.Tick += new EventHandler(kickoff_Tick);
            kickoff.Start();
        }

        #endregion

        #region UIEvents

        private void computerNameButton_Click(object sender, System.EventArgs e)
        {
            string toEdit = computerNameText.Text.Trim();
            string result = showKeyboard(toEdit, 20, true);
            // A null result means the keyboard was cancelled or failed, and the previous text and
            // results are left as they were.
            if (result != null)
            {
                result = result.Trim();
                computerNameText.Text = result;
                computerResults.Text = "";
                computerResults.TextDatabaseKey = "FormSetupGroupingAdvanced.Searching";
                // ContactSystem runs off the UI thread so the form stays responsive while the
                // search runs; the trimmed name is passed as the work item's state.
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ResultOfContact), result);
            }
        }

        private void ResultOfContact(object state)
        {
            string name = (string)state;
            bool found = false;
            string group = "";
            MyController.ContactSystem(name, out found, out group);
            UpdateResultsDel del = new UpdateResultsDel(UpdateResults);
            // Invoke blocks this pool thread until UpdateResults has run on the UI thread, because
            // the controls may only be touched there.
            Invoke(del, new object[] { found, group });
        }

        public delegate void UpdateResultsDel(bool found, string group);
        private void UpdateResults(bool found, string group)
        {
            // When nothing was found only the database key is set; when found the key is cleared
            // and the text is built from the group name substituted into a localized template.
            if (!found)
            {
                computerResults.TextDatabaseKey = "FormSetupGroupingAdvanced.NotFound";
                return;
            }
            else
            {
                computerResults.TextDatabaseKey = "";
                computerResults.Text = MediaSupport.Instance.GetTextStringSubst("FormSetupGroupingAdvanced.Results", new string[]
                    { 
                    group 
                    });
            }
        }

        private void removeButton_Click(object sender, System.EventArgs e)
        {
            // Erases whichever slot is highlighted, as tracked in _slot.
            MyController.EraseSlot(_slot);
        }

        private void slotUp_Click(object sender, EventArgs e)
        {
            HighlightSlot(_slot + 1);
            FixArrows();
        }

        private void slotDown_Click(object sender, EventArgs e)
        {
            HighlightSlot(_slot - 1);
            FixArrows();
        }

        private void FixArrows()
        {
            // Keeps the arrows inside 1..LastSlot so the clicks above never ask HighlightSlot for
            // slot 0 or for a slot past LastSlot.
            slotUp.Enabled = (_slot < MultiheadHelper.LastSlot);
            slotDown.Enabled = (_slot > 1);
        }

     

        #endregion

        private string showKeyboard(string inString, int maxLength, bool required)
        {
            IKeyboard keyboardDialog = null;
            string outString = null;

            try
            {
                // instantiate dialog via the keyboard factory
                keyboardDialog = KeyboardFactory.getKeyboardDialog();
            }
            catch (System.Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return (null);
            }

            // set required field
            keyboardDialog.setTextRequired(required);
            keyboardDialog.setNumberOfLines(1);
            keyboardDialog.setMaxLineLength(maxLength);

            keyboardDialog.setLineText(1, "");
            keyboardDialog.setLineText(2, inString);
            keyboardDialog.setLineText(3, "");

            DialogResult dialogResult;
            keyboardDialog.setAudioTag(null);
            try
            {
                dialogResult = keyboardDialog.doTheDialog(this);

            }
            catch (System.Exception e)
            {
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                dialogResult = DialogResult.Abort;
            }

            if (dialogResult == DialogResult.OK)
            {
                outString = keyboardDialog.getLineText(2);
            }

            return (outString);
        }
        
        /// <summary>
        /// Stops and disposes the timer before scanning, so the scan starts once per activation and
        /// the next activation creates a new timer.
        /// </summary>
        private void kickoff_Tick(object sender, System.EventArgs e)
        {
            kickoff.Enabled = false;
            kickoff.Dispose();
            kickoff = null;
            StartScan();
        }
        private void StartScan()
        {
            ResetSlotLabels();
            ShowSlotNumbers();
            // Every row's status column (field 4) is set to the searching text until the scan
            // reports that slot.
            for (int i = 1; i <= slotLabels.Count; i++)
            {
                TTLChange(i, 4, "FormMultiHeadSetupV2.Searching");
            }
            HighlightSlot(_slot);
            FixArrows();
            // The three callbacks may be called from other threads; each one marshals itself back
            // to the UI thread.
            MyController.ScanNetwork(
                new FormSetupGrouping.MapUpdateIPAddressDel(UpdateIPAddress),
                new FormSetupGrouping.MapUpdateStatusDel(UpdateStatus),
                new FormSetupGrouping.NameFoundDel(UpdateName)
                );
        }
        #region PopUp Updating helpers

        /// <summary>
        /// Builds the rows only on the first activation; later activations just clear them and
        /// rewrite the slot numbers.
        /// </summary>
        private void CreateSlotLabels()
        {
            if (slotLabels == null)
            {
                int PanelHeight = mapBackground.Height - 4;

                // Creates NumberOfSlots - 1 rows; for example, 5 slots give 4 labels with j
                // running 0 to 3.
                for (int i = MyController.NumberOfSlots - 1, j = 0; i > 0;)
                {
                    Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel label = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();

                    label.FieldAlignments = this.tableAligns;
                    label.FieldWidths = this.tableWidths;

                    label.Left = mapBackground.Left + 1;
                    label.Width = mapBackground.Width - 1;
                    label.Height = 19;
                    label.Text = " ";
                    label.TextColorKey = slotNumberHeader.TextColorKey;
                    label.TextFontCategory = slotNumberHeader.TextFontCategory;
                    label.Visible = true;
                    label.Name = "slotLabel" + j;
                    // Rows stack upward from the bottom of the background panel, so slot 1 is the
                    // lowest row. With Bottom = 300 and Height = 19, j = 0 gives Top 279 and j = 1
                    // gives Top 260.
                    label.Top = (mapBackground.Bottom - 2) - (j + 1) * (label.Height);
                    label.FieldValues = this.tableValues;
                    label.HighlightColorKey = "FormMultiHeadSetupV2.Highlight";

                    if (slotLabels == null)
                    {
                        slotLabels = new ArrayList();
                    }
                    slotLabels.Add(label);
                    this.Controls.Add(label);
                    label.BringToFront();
                    label.Update();
                    i--;
                    j++;
                }
            }
            else
            {
                ResetSlotLabels();
                ShowSlotNumbers();
            }
        }


        /// <summary>
        /// One entry per column; these arrays and tableValues each have five entries, matching the
        /// field indices 0 to 4 used by TTLChange.
        /// </summary>
        protected System.Drawing.ContentAlignment[] tableAligns = new System.Drawing.ContentAlignment[] { 
            System.Drawing.ContentAlignment.MiddleLeft, 
            System.Drawing.ContentAlignment.MiddleLeft, 
            System.Drawing.ContentAlignment.MiddleLeft,
            System.Drawing.ContentAlignment.MiddleLeft,
            System.Drawing.ContentAlignment.MiddleLeft
        };
        /// <summary>
        /// Column widths in pixels: a narrow first column and four wide ones, 769 in total.
        /// </summary>
        private int[] tableWidths = new int[] { 20, 187, 187, 187, 188 };
        /// <summary>
        /// A single-space placeholder for every cell; UpdateStatus treats a cell of length 1 or
        /// less as empty.
        /// </summary>
        protected string[] tableValues = new string[] 
        {
            " ",
            " ",
            " ",
            " ",
            " "
        };

        /// <summary>
        /// Puts the placeholder values back in every row and removes any highlight.
        /// </summary>
        private void ResetSlotLabels()
        {
            for (int i = 0; i < slotLabels.Count; i++)
            {
                Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel label = (Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel)slotLabels[i];
                label.FieldValues = tableValues;
                label.Highlighted = false;
            }
        }

        private void ShowSlotNumbers()
        {
            for (int i = 0; i < slotLabels.Count; i++)
            {
                // Rows are 0-based in the list and slots are 1-based, so row i shows slot i + 1.
                uint SlotNumber = (uint)(i + 1);
                string slotNumStr = "";
                if (SlotNumber == MultiheadHelper.HostSlot)
                {
                    // slotNumStr is still empty here, so the result is a space followed by the
                    // localized host text.
                    slotNumStr = String.Format("{0} {1}", slotNumStr, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.Host"));
                }

                else if (SlotNumber == MultiheadHelper.DPSSlot)

                    slotNumStr = String.Format("{0} {1}", slotNumStr, MediaSupport.Instance.GetTextString("FormMultiHeadSetupV2.APEX"));
                else
                {
                    slotNumStr = String.Format("{0}", SlotNumber);
                }
                this.TTLChange(i + 1, 1, slotNumStr);
            }
        }


        /// <summary>
        /// Writes one cell (field 0 to 4) of a 1-based slot row. The value is always passed through
        /// GetTextString, whether it is a text key or a name, address or number.
        /// </summary>
        private void TTLChange(int slot, int field, string tag)
        {
            Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel label = (Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel)slotLabels[(slot - 1)];
            string[] fields = label.FieldValues;
            fields[field] = MediaSupport.Instance.GetTextString(tag);
            label.FieldValues = fields;
            label.Update();
        }

        /// <summary>
        /// Precondition: slot must be between 1 and the number of rows, or the list index throws;
        /// the previous highlight is cleared first so only one row is highlighted at a time.
        /// </summary>
        private void HighlightSlot(int slot)
        {
            if (_slot != 0)
                UnhighlightSlot(_slot);

            _slot = slot;
            Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel label = (Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel)slotLabels[(slot - 1)];

            label.Highlighted = true;


        }

        private void UnhighlightSlot(int slot)
        {
            if (slot > 0)
            {
                Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel label = (Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel)slotLabels[(slot - 1)];

                label.Highlighted = false;


            }
        }


        /// <summary>
        /// Scan callback for the name column (field 2); when called off the UI thread it queues
        /// itself with BeginInvoke and returns without waiting.
        /// </summary>
        private void UpdateName(int slot, string name)
        {
            if (this.InvokeRequired)
            {
                FormSetupGrouping.NameFoundDel del = new FormSetupGrouping.NameFoundDel(UpdateName);
                BeginInvoke(del, new object[] { 
                    slot, 
                    name
                    
                    });
            }
            else
            {
                this.TTLChange(slot, 2, name);
            }
        }

        /// <summary>
        /// Scan callback for the IP address column (field 3), marshalled the same way as
        /// UpdateName.
        /// </summary>
        private void UpdateIPAddress(int slot, string ipaddress)
        {
            if (this.InvokeRequired)
            {
                FormSetupGrouping.MapUpdateIPAddressDel del = new FormSetupGrouping.MapUpdateIPAddressDel(UpdateIPAddress);
                BeginInvoke(del, new object[] { 
                    slot, 
                    ipaddress
                    
                    });
            }
            else
            {
                this.TTLChange(slot, 3, ipaddress);
            }
        }

        /// <summary>
        /// Scan callback for the status column (field 4). Found gives the found text. Not found
        /// gives "available" when the row's field 2 still holds the one-character placeholder and
        /// the slot is not the DPS slot; otherwise it gives not found.
        /// </summary>
        private void UpdateStatus(int slot, bool found)
        {
            if (this.InvokeRequired)
            {
                FormSetupGrouping.MapUpdateStatusDel del = new FormSetupGrouping.MapUpdateStatusDel(UpdateStatus);
                BeginInvoke(del, new object[] {
                    slot, 
                    found
                    });
            }
            else
            {
                //default it to searching.
                string tag = "FormMultiHeadSetupV2.Searching";
                Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel label = (Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel)slotLabels[(slot - 1)];
                if (found)
                {
                    tag = "FormMultiHeadSetupV2.Found";
                }
                else
                {
                    string currentIP = label.FieldValues[2];//2 is the host label field.
                    // For example, slot 3 with field 2 still " " and not the DPS slot shows
                    // available, while a slot whose field 2 holds a name shows not found.
                    if (currentIP.Length <= 1 && slot != MultiheadHelper.DPSSlot)
                    {
                        tag = "FormMultiHeadSetupV2.Available";
                    }
                    else
                    {
                        tag = "FormMultiHeadSetupV2.NotFound";
                    }
                }
                TTLChange(slot, 4, tag);
            }
        }
        #endregion

    }

}
