/*
 * A borderless, screen-centred dialog that lets the user step through a list of size values with
 * up and down arrow buttons, then close it with OK or Cancel. The caller sets PrintSizeType for
 * the type label and PrintSizeValueList, then sets PrintSizeValueIndex. That setter and both arrow
 * handlers go through changePrintSize, which clamps the index, enables the arrows and shows the
 * chosen entry. After the dialog closes, the caller reads DialogResult and PrintSizeValueIndex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using System.Resources;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.Views.SelectionViews;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Device;


using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.Views.Setup
{
	public class DialogPrintSizeSelection : WindowsFormView
	{
        IMediaSupport _mm = MediaSupport.Instance;

        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrintSizeTitle;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrintSizeType;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPrintSizeValue;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonUpPrintSize;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonDownPrintSize;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPrintSizeOK;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPrintSizeCancel;
        private string printSizeType = "";
        /// <summary>
        /// Starts as an empty array rather than null so changePrintSize can always read Length; an
        /// index of -1 means no entry is selected.
        /// </summary>
        private string[] printSizeValueList = new string[0];
        private int printSizeValueIndex = -1;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelMain;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel OKbuttonLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel CancelButtonLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TextField PrintSizeField;
        private System.Drawing.Image _snapshotCtrl;

        public string PrintSizeType
        {
            set
            {
                printSizeType = value;
                labelPrintSizeType.DatabaseKey = printSizeType;
            }
        }
        public string[] PrintSizeValueList
        {
            set
            {
                // A null list becomes an empty one. Setting the list does not refresh the display,
                // so set PrintSizeValueIndex after it.
                if (value == null)
                {
                    printSizeValueList = new string[0];
                }
                else
                {
                    printSizeValueList = value;
                }
            }
        }
        public int PrintSizeValueIndex
        {
            get
            {
                return printSizeValueIndex;
            }
            set
            {
                printSizeValueIndex = value;
                // The stored value is clamped by changePrintSize. For example, 7 with three
                // entries becomes 2, and -4 becomes 0.
                changePrintSize();
            }
        }
        

        public DialogPrintSizeSelection()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Shown until a value index is applied.
            labelPrintSizeValue.TextDatabaseKey = "None";
        }

        /// <summary>
        /// Left empty so no background is painted; panelMain covers the whole 666x417 client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // do nothing
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The snapshot image is owned by this form and released here.
                if (_snapshotCtrl != null)
                {
                    _snapshotCtrl.Dispose();
                    _snapshotCtrl = null;
                }

                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPrintSizeTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrintSizeType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrintSizeValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpPrintSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownPrintSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPrintSizeOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPrintSizeCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.OKbuttonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.CancelButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PrintSizeField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // labelPrintSizeTitle
            // 
            this.labelPrintSizeTitle.BackColor = System.Drawing.Color.Black;
            this.labelPrintSizeTitle.DatabaseKey = "labelPrintSizeTitle";
            this.labelPrintSizeTitle.Font = new System.Drawing.Font("Arial", 10.0F);
            this.labelPrintSizeTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialogs;
            this.labelPrintSizeTitle.ForeColor = System.Drawing.Color.White;
            this.labelPrintSizeTitle.Location = new System.Drawing.Point(101, 31);
            this.labelPrintSizeTitle.Name = "labelPrintSizeTitle";
            this.labelPrintSizeTitle.Size = new System.Drawing.Size(530, 90);
            this.labelPrintSizeTitle.TabIndex = 1;
            this.labelPrintSizeTitle.Text = "label";
            this.labelPrintSizeTitle.TextAlignLocked = false;
            this.labelPrintSizeTitle.TextColorKey = null;
            this.labelPrintSizeTitle.TextDatabaseKey = "labelPrintSizeTitle";
            this.labelPrintSizeTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialogs;
            this.labelPrintSizeTitle.TextMargin = 0;
            this.labelPrintSizeTitle.TextOpacity = ((byte)(255));
            this.labelPrintSizeTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeTitle.TextUseParentText = true;
            this.labelPrintSizeTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPrintSizeType
            // 
            this.labelPrintSizeType.BackColor = System.Drawing.SystemColors.Control;
            this.labelPrintSizeType.DatabaseKey = "labelPrintSizeType";
            this.labelPrintSizeType.Font = new System.Drawing.Font("Arial", 10.0F);
            this.labelPrintSizeType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.labelPrintSizeType.ForeColor = System.Drawing.Color.White;
            this.labelPrintSizeType.Location = new System.Drawing.Point(65, 150);
            this.labelPrintSizeType.Name = "labelPrintSizeType";
            this.labelPrintSizeType.Size = new System.Drawing.Size(180, 90);
            this.labelPrintSizeType.TabIndex = 2;
            this.labelPrintSizeType.Text = "labelPrintSizeType";
            this.labelPrintSizeType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrintSizeType.TextAlignLocked = false;
            this.labelPrintSizeType.TextColorKey = null;
            this.labelPrintSizeType.TextDatabaseKey = "labelPrintSizeType";
            this.labelPrintSizeType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.labelPrintSizeType.TextMargin = 0;
            this.labelPrintSizeType.TextOpacity = ((byte)(255));
            this.labelPrintSizeType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeType.TextUseParentText = true;
            this.labelPrintSizeType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPrintSizeValue
            // 
            this.labelPrintSizeValue.DatabaseKey = "labelPrintSizeValue";
            this.labelPrintSizeValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrintSizeValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Numeric;
            this.labelPrintSizeValue.ForeColor = System.Drawing.Color.White;
            this.labelPrintSizeValue.Location = new System.Drawing.Point(270, 165);
            this.labelPrintSizeValue.Name = "labelPrintSizeValue";
            this.labelPrintSizeValue.Size = new System.Drawing.Size(213, 70);
            this.labelPrintSizeValue.TabIndex = 3;
            this.labelPrintSizeValue.Text = "labelPrintSizeValue";
            this.labelPrintSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPrintSizeValue.TextAlignLocked = false;
            this.labelPrintSizeValue.TextColorKey = null;
            this.labelPrintSizeValue.TextDatabaseKey = "labelPrintSizeValue";
            this.labelPrintSizeValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Numeric;
            this.labelPrintSizeValue.TextMargin = 0;
            this.labelPrintSizeValue.TextOpacity = ((byte)(255));
            this.labelPrintSizeValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeValue.TextUseParentText = true;
            this.labelPrintSizeValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpPrintSize
            // 
            this.buttonUpPrintSize.DatabaseKey = "Common.SmallArrowUp";
            this.buttonUpPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonUpPrintSize.Hilighted = false;
            this.buttonUpPrintSize.Location = new System.Drawing.Point(486, 155);
            this.buttonUpPrintSize.Name = "buttonUpPrintSize";
            this.buttonUpPrintSize.Size = new System.Drawing.Size(75, 43);
            this.buttonUpPrintSize.TabIndex = 4;
            this.buttonUpPrintSize.Text = "buttonUpPrintSize";
            this.buttonUpPrintSize.TextAlignLocked = false;
            this.buttonUpPrintSize.TextColorKey = null;
            this.buttonUpPrintSize.TextDatabaseKey = null;
            this.buttonUpPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonUpPrintSize.TextMargin = 0;
            this.buttonUpPrintSize.TextOpacity = ((byte)(255));
            this.buttonUpPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPrintSize.TextUseParentText = false;
            this.buttonUpPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPrintSize.Click += new System.EventHandler(this.buttonUpPrintSize_Click);
            // 
            // buttonDownPrintSize
            // 
            this.buttonDownPrintSize.DatabaseKey = "Common.SmallArrowDown";
            this.buttonDownPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonDownPrintSize.Hilighted = false;
            this.buttonDownPrintSize.Location = new System.Drawing.Point(486, 200);
            this.buttonDownPrintSize.Name = "buttonDownPrintSize";
            this.buttonDownPrintSize.Size = new System.Drawing.Size(75, 43);
            this.buttonDownPrintSize.TabIndex = 5;
            this.buttonDownPrintSize.Text = "buttonDownPrintSize";
            this.buttonDownPrintSize.TextAlignLocked = false;
            this.buttonDownPrintSize.TextColorKey = null;
            this.buttonDownPrintSize.TextDatabaseKey = null;
            this.buttonDownPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonDownPrintSize.TextMargin = 0;
            this.buttonDownPrintSize.TextOpacity = ((byte)(255));
            this.buttonDownPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPrintSize.TextUseParentText = false;
            this.buttonDownPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPrintSize.Click += new System.EventHandler(this.buttonDownPrintSize_Click);
            // 
            // buttonPrintSizeOK
            // 
            this.buttonPrintSizeOK.DatabaseKey = "Common.SmallDone";
            this.buttonPrintSizeOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrintSizeOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonPrintSizeOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.buttonPrintSizeOK.Hilighted = false;
            this.buttonPrintSizeOK.Location = new System.Drawing.Point(215, 273);
            this.buttonPrintSizeOK.Name = "buttonPrintSizeOK";
            this.buttonPrintSizeOK.Size = new System.Drawing.Size(77, 77);
            this.buttonPrintSizeOK.TabIndex = 6;
            this.buttonPrintSizeOK.TextAlignLocked = false;
            this.buttonPrintSizeOK.TextColorKey = null;
            this.buttonPrintSizeOK.TextDatabaseKey = "";
            this.buttonPrintSizeOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonPrintSizeOK.TextMargin = 0;
            this.buttonPrintSizeOK.TextOpacity = ((byte)(255));
            this.buttonPrintSizeOK.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeOK.TextUseParentText = false;
            this.buttonPrintSizeOK.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeOK.Click += new System.EventHandler(this.buttonPrintSizeOK_Click);
            // 
            // buttonPrintSizeCancel
            // 
            this.buttonPrintSizeCancel.DatabaseKey = "Common.SmallRedCancel";
            this.buttonPrintSizeCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrintSizeCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonPrintSizeCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.buttonPrintSizeCancel.Hilighted = false;
            this.buttonPrintSizeCancel.Location = new System.Drawing.Point(376, 273);
            this.buttonPrintSizeCancel.Name = "buttonPrintSizeCancel";
            this.buttonPrintSizeCancel.Size = new System.Drawing.Size(77, 77);
            this.buttonPrintSizeCancel.TabIndex = 7;
            this.buttonPrintSizeCancel.Text = "buttonPrintSizeCancel";
            this.buttonPrintSizeCancel.TextAlignLocked = false;
            this.buttonPrintSizeCancel.TextColorKey = null;
            this.buttonPrintSizeCancel.TextDatabaseKey = "";
            this.buttonPrintSizeCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlLabel;
            this.buttonPrintSizeCancel.TextMargin = 0;
            this.buttonPrintSizeCancel.TextOpacity = ((byte)(255));
            this.buttonPrintSizeCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeCancel.TextUseParentText = false;
            this.buttonPrintSizeCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeCancel.Click += new System.EventHandler(this.buttonPrintSizeCancel_Click);
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Dialog.Background.Question";
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(666, 417);
            this.panelMain.TabIndex = 8;
            // 
            // OKbuttonLabel
            // 
            this.OKbuttonLabel.DatabaseKey = "Common.OK";
            this.OKbuttonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.OKbuttonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtons;
            this.OKbuttonLabel.ForeColor = System.Drawing.Color.White;
            this.OKbuttonLabel.Location = new System.Drawing.Point(216, 352);
            this.OKbuttonLabel.Name = "OKbuttonLabel";
            this.OKbuttonLabel.Size = new System.Drawing.Size(75, 23);
            this.OKbuttonLabel.TabIndex = 9;
            this.OKbuttonLabel.Text = "label";
            this.OKbuttonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.OKbuttonLabel.TextAlignLocked = false;
            this.OKbuttonLabel.TextColorKey = null;
            this.OKbuttonLabel.TextDatabaseKey = "Common.OK";
            this.OKbuttonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtons;
            this.OKbuttonLabel.TextMargin = 0;
            this.OKbuttonLabel.TextOpacity = ((byte)(255));
            this.OKbuttonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OKbuttonLabel.TextUseParentText = true;
            this.OKbuttonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // CancelButtonLabel
            // 
            this.CancelButtonLabel.DatabaseKey = "Common.Cancel";
            this.CancelButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.CancelButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtons;
            this.CancelButtonLabel.ForeColor = System.Drawing.Color.White;
            this.CancelButtonLabel.Location = new System.Drawing.Point(376, 352);
            this.CancelButtonLabel.Name = "CancelButtonLabel";
            this.CancelButtonLabel.Size = new System.Drawing.Size(75, 23);
            this.CancelButtonLabel.TabIndex = 11;
            this.CancelButtonLabel.Text = "transparentLabel2";
            this.CancelButtonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CancelButtonLabel.TextAlignLocked = false;
            this.CancelButtonLabel.TextColorKey = null;
            this.CancelButtonLabel.TextDatabaseKey = "Common.Cancel";
            this.CancelButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtons;
            this.CancelButtonLabel.TextMargin = 0;
            this.CancelButtonLabel.TextOpacity = ((byte)(255));
            this.CancelButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.CancelButtonLabel.TextUseParentText = true;
            this.CancelButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // PrintSizeField
            // 
            this.PrintSizeField.DatabaseKey = "Edit.TextBackground";
            this.PrintSizeField.ForeColor = System.Drawing.Color.White;
            this.PrintSizeField.Location = new System.Drawing.Point(270, 165);
            this.PrintSizeField.Name = "PrintSizeField";
            this.PrintSizeField.Size = new System.Drawing.Size(213, 70);
            this.PrintSizeField.TabIndex = 12;
            this.PrintSizeField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PrintSizeField.TextAlignLocked = false;
            this.PrintSizeField.TextColorKey = null;
            this.PrintSizeField.TextDatabaseKey = null;
            this.PrintSizeField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextEntry;
            this.PrintSizeField.TextMargin = 5;
            this.PrintSizeField.TextOpacity = ((byte)(255));
            this.PrintSizeField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PrintSizeField.TextUseParentText = true;
            // 
            // DialogPrintSizeSelection
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(666, 417);
            this.Controls.Add(this.labelPrintSizeValue);
            this.Controls.Add(this.PrintSizeField);
            this.Controls.Add(this.CancelButtonLabel);
            this.Controls.Add(this.OKbuttonLabel);
            this.Controls.Add(this.labelPrintSizeTitle);
            this.Controls.Add(this.labelPrintSizeType);
            this.Controls.Add(this.buttonUpPrintSize);
            this.Controls.Add(this.buttonDownPrintSize);
            this.Controls.Add(this.buttonPrintSizeOK);
            this.Controls.Add(this.buttonPrintSizeCancel);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogPrintSizeSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.DialogPrintSizeSelection_Load);
            this.ResumeLayout(false);

        }
		#endregion

        private void DialogPrintSizeSelection_Load(object sender, System.EventArgs e)
        {
            // Load can replace an earlier snapshot, so the old image is disposed before the new
            // one is taken.
            if (_snapshotCtrl != null)
            {
                _snapshotCtrl.Dispose();
            }
            _snapshotCtrl = Velneto.RetailPlatform.Gui.WinForm.GuiUtils.SnapshotControl(this);
        }

        private void buttonUpPrintSize_Click(object sender, System.EventArgs e)
        {
            // Up moves toward index 0 and Down toward the end of the list; an index that goes out
            // of range is pulled back by changePrintSize.
            printSizeValueIndex--;
            changePrintSize();
        }

        private void buttonDownPrintSize_Click(object sender, System.EventArgs e)
        {
            printSizeValueIndex++;
            changePrintSize();
        }

        private void buttonPrintSizeOK_Click(object sender, System.EventArgs e)
        {
            // The caller reads the chosen index once the dialog has closed.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonPrintSizeCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        
        /// <summary>
        /// With two or more entries, both arrows are enabled and then the one at a reached end is
        /// disabled. With three entries, index 5 becomes 2 and disables Down, while -1 becomes 0
        /// and disables Up. The end check comes first, so only one arrow is disabled in that
        /// branch.
        /// </summary>
        private void changePrintSize()
        {
            if (printSizeValueList.Length > 1)
            {
                buttonUpPrintSize.Enabled = true;
                buttonDownPrintSize.Enabled = true;

                if (printSizeValueIndex >= (printSizeValueList.Length-1))
                {
                    printSizeValueIndex = printSizeValueList.Length-1;
                    buttonDownPrintSize.Enabled = false;
                }
                else if (printSizeValueIndex <= 0)
                {
                    printSizeValueIndex = 0;
                    buttonUpPrintSize.Enabled = false;
                }

                // The label shows the key returned by GetMetricOrEnglishKey for the entry, not the
                // raw entry.
                labelPrintSizeValue.TextDatabaseKey = _mm.GetMetricOrEnglishKey(printSizeValueList[printSizeValueIndex]);
            }
            else if (printSizeValueList.Length == 1)
            {
                // One entry forces index 0 and disables both arrows, since there is nothing to
                // step to.
                printSizeValueIndex = 0;
                buttonUpPrintSize.Enabled = false;
                buttonDownPrintSize.Enabled = false;
                labelPrintSizeValue.TextDatabaseKey = _mm.GetMetricOrEnglishKey(printSizeValueList[printSizeValueIndex]);
            }
            else
            {
                // An empty list leaves the value label unchanged from its previous key.
                printSizeValueIndex = -1;
                buttonUpPrintSize.Enabled = false;
                buttonDownPrintSize.Enabled = false;
            }
        }
   }
}
