/*
 * Lets the user step through a list of print size values with up and down arrow buttons, showing
 * the current value in a text field, and closes with OK or Cancel as the dialog result. Callers
 * set PrintSizeType and PrintSizeValueList, then PrintSizeValueIndex; setting the index runs
 * changePrintSize, which clamps the index into the list's range, enables or disables the arrows
 * and puts the chosen value's key in the field. A list set after the index is not shown until the
 * index is set again or an arrow is pressed. After the dialog closes, PrintSizeValueIndex holds
 * the clamped selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

using System.Resources;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup
{
    public class DialogPrintSizeSelectionXL : DialogBaseForm
    {
        private System.ComponentModel.Container components;
        private IMediaSupport _mm = MediaSupport.Instance;
        
        private String printSizeType = "";
        private String[] printSizeValueList = new String[] {};
        /// <summary>
        /// Minus one means no value is selected; changePrintSize puts it back to minus one whenever
        /// the list is empty.
        /// </summary>
        private int printSizeValueIndex=-1;
        private TransparentLabel labelPrintSizeTitle;
        private TransparentLabel labelPrintSizeType;
        private ImageButton buttonUpPrintSize;
        private ImageButton buttonDownPrintSize;
        private TextField PrintSizeField;
        private ImageButtonWithLabel buttonPrintSizeOK;

        private ImageButtonWithLabel buttonPrintSizeCancel;

        public String PrintSizeType
        {
            set
            {
                printSizeType = value;
                // The label's text is looked up by key, so the type is shown by setting its
                // DatabaseKey.
                labelPrintSizeType.DatabaseKey = printSizeType;
            }
        }
        public String[] PrintSizeValueList
        {
            set
            {
                // A null list becomes an empty array, so changePrintSize can read Length without a
                // null check.
                if (value != null)
                {
                    // Only stores the list; the field and arrows change when the index is next set
                    // or an arrow is clicked.
                    printSizeValueList = value;
                }
                else
                {
                    printSizeValueList = new String[] { };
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
                // Any value is accepted here because changePrintSize clamps it right after.
                printSizeValueIndex = value;
                changePrintSize();
            }
        }

        public DialogPrintSizeSelectionXL()
        {
            InitializeComponent();
            // The field shows the "None" key until an index is applied.
            PrintSizeField.TextDatabaseKey = "None";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

       
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()

        {
            this.labelPrintSizeTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPrintSizeType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpPrintSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownPrintSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.PrintSizeField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.buttonPrintSizeOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonPrintSizeCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // labelPrintSizeTitle
            // 
            this.labelPrintSizeTitle.BackColor = System.Drawing.Color.Black;
            this.labelPrintSizeTitle.DatabaseKey = "labelPrintSizeTitle";
            this.labelPrintSizeTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPrintSizeTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BODYCOPY;
            this.labelPrintSizeTitle.ForeColor = System.Drawing.Color.White;
            this.labelPrintSizeTitle.IdentifierForControl = null;
            this.labelPrintSizeTitle.Location = new System.Drawing.Point(277, 55);
            this.labelPrintSizeTitle.Name = "labelPrintSizeTitle";
            this.labelPrintSizeTitle.Size = new System.Drawing.Size(776, 90);
            this.labelPrintSizeTitle.StaticContentControl = true;
            this.labelPrintSizeTitle.TabIndex = 1;
            this.labelPrintSizeTitle.Text = "label";
            this.labelPrintSizeTitle.TextAlignLocked = false;
            this.labelPrintSizeTitle.TextColorKey = null;
            this.labelPrintSizeTitle.TextDatabaseKey = "labelPrintSizeTitle";
            this.labelPrintSizeTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BODYCOPY;
            this.labelPrintSizeTitle.TextMargin = 0;
            this.labelPrintSizeTitle.TextOpacity = ((byte)(255));
            this.labelPrintSizeTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeTitle.TextUseParentText = true;
            this.labelPrintSizeTitle.Trimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeTitle.Click += new System.EventHandler(this.labelPrintSizeTitle_Click);
            // 
            // labelPrintSizeType
            // 
            this.labelPrintSizeType.DatabaseKey = "labelPrintSizeType";
            this.labelPrintSizeType.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPrintSizeType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.labelPrintSizeType.ForeColor = System.Drawing.Color.White;
            this.labelPrintSizeType.IdentifierForControl = null;
            this.labelPrintSizeType.Location = new System.Drawing.Point(355, 181);
            this.labelPrintSizeType.Name = "labelPrintSizeType";
            this.labelPrintSizeType.Size = new System.Drawing.Size(210, 90);
            this.labelPrintSizeType.StaticContentControl = true;
            this.labelPrintSizeType.TabIndex = 2;
            this.labelPrintSizeType.Text = "labelPrintSizeType";
            this.labelPrintSizeType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPrintSizeType.TextAlignLocked = false;
            this.labelPrintSizeType.TextColorKey = null;
            this.labelPrintSizeType.TextDatabaseKey = "labelPrintSizeType";
            this.labelPrintSizeType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.labelPrintSizeType.TextMargin = 0;
            this.labelPrintSizeType.TextOpacity = ((byte)(255));
            this.labelPrintSizeType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeType.TextUseParentText = true;
            this.labelPrintSizeType.Trimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeType.Click += new System.EventHandler(this.labelPrintSizeType_Click);
            // 
            // buttonUpPrintSize
            // 
            this.buttonUpPrintSize.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonUpPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MENU_COPY;
            this.buttonUpPrintSize.Hilighted = false;
            this.buttonUpPrintSize.IdentifierForControl = null;
            this.buttonUpPrintSize.Location = new System.Drawing.Point(838, 181);
            this.buttonUpPrintSize.Name = "buttonUpPrintSize";
            this.buttonUpPrintSize.SecureLogging = false;
            this.buttonUpPrintSize.Size = new System.Drawing.Size(44, 44);
            this.buttonUpPrintSize.StaticContentControl = true;
            this.buttonUpPrintSize.TabIndex = 4;
            this.buttonUpPrintSize.Text = "buttonUpPrintSize";
            this.buttonUpPrintSize.TextAlignLocked = false;
            this.buttonUpPrintSize.TextColorKey = null;
            this.buttonUpPrintSize.TextDatabaseKey = null;
            this.buttonUpPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MENU_COPY;
            this.buttonUpPrintSize.TextMargin = 0;
            this.buttonUpPrintSize.TextOpacity = ((byte)(255));
            this.buttonUpPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPrintSize.TextUseParentText = false;
            this.buttonUpPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPrintSize.Click += new System.EventHandler(this.buttonUpPrintSize_Click);
            // 
            // buttonDownPrintSize
            // 
            this.buttonDownPrintSize.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonDownPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MENU_COPY;
            this.buttonDownPrintSize.Hilighted = false;
            this.buttonDownPrintSize.IdentifierForControl = null;
            this.buttonDownPrintSize.Location = new System.Drawing.Point(838, 226);
            this.buttonDownPrintSize.Name = "buttonDownPrintSize";
            this.buttonDownPrintSize.SecureLogging = false;
            this.buttonDownPrintSize.Size = new System.Drawing.Size(44, 44);
            this.buttonDownPrintSize.StaticContentControl = true;
            this.buttonDownPrintSize.TabIndex = 5;
            this.buttonDownPrintSize.Text = "buttonDownPrintSize";
            this.buttonDownPrintSize.TextAlignLocked = false;
            this.buttonDownPrintSize.TextColorKey = null;
            this.buttonDownPrintSize.TextDatabaseKey = null;
            this.buttonDownPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MENU_COPY;
            this.buttonDownPrintSize.TextMargin = 0;
            this.buttonDownPrintSize.TextOpacity = ((byte)(255));
            this.buttonDownPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPrintSize.TextUseParentText = false;
            this.buttonDownPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPrintSize.Click += new System.EventHandler(this.buttonDownPrintSize_Click);
            // 
            // PrintSizeField
            // 
            this.PrintSizeField.DatabaseKey = "Setup.LongTextField.DarkGray";
            this.PrintSizeField.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.PrintSizeField.ForeColor = System.Drawing.Color.White;
            this.PrintSizeField.Location = new System.Drawing.Point(583, 196);
            this.PrintSizeField.Name = "PrintSizeField";
            this.PrintSizeField.Size = new System.Drawing.Size(252, 60);
            this.PrintSizeField.TabIndex = 12;
            this.PrintSizeField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.PrintSizeField.TextAlignLocked = false;
            this.PrintSizeField.TextColorKey = "ReadOnlyTextField.Text";
            this.PrintSizeField.TextDatabaseKey = "labelPrintSizeValue";
            this.PrintSizeField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.PrintSizeField.TextMargin = 0;
            this.PrintSizeField.TextOpacity = ((byte)(255));
            this.PrintSizeField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PrintSizeField.TextUseParentText = true;
            this.PrintSizeField.Load += new System.EventHandler(this.PrintSizeField_Load);
            this.PrintSizeField.Click += new System.EventHandler(this.labelPrintSizeValue_Click);
            // 
            // buttonPrintSizeOK
            // 
            this.buttonPrintSizeOK.ButtonSize = new System.Drawing.Size(79, 79);
            this.buttonPrintSizeOK.Checked = false;
            this.buttonPrintSizeOK.DatabaseKey = "Common.SmallDone";
            this.buttonPrintSizeOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.buttonPrintSizeOK.Hilighted = false;
            this.buttonPrintSizeOK.IdentifierForControl = null;
            this.buttonPrintSizeOK.Location = new System.Drawing.Point(524, 297);
            this.buttonPrintSizeOK.Name = "buttonPrintSizeOK";
            this.buttonPrintSizeOK.SecureLogging = false;
            this.buttonPrintSizeOK.Size = new System.Drawing.Size(150, 114);
            this.buttonPrintSizeOK.StaticContentControl = true;
            this.buttonPrintSizeOK.TabIndex = 13;
            this.buttonPrintSizeOK.Text = "label";
            this.buttonPrintSizeOK.TextAlignLocked = false;
            this.buttonPrintSizeOK.TextColorKey = null;
            this.buttonPrintSizeOK.TextDatabaseKey = "Common.OK";
            this.buttonPrintSizeOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.buttonPrintSizeOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonPrintSizeOK.TextMargin = 0;
            this.buttonPrintSizeOK.TextOpacity = ((byte)(255));
            this.buttonPrintSizeOK.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeOK.TextUseParentText = false;
            this.buttonPrintSizeOK.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeOK.UseVisualStyleBackColor = true;
            this.buttonPrintSizeOK.Click += new System.EventHandler(this.buttonPrintSizeOK_Click);
            // 
            // buttonPrintSizeCancel
            // 
            this.buttonPrintSizeCancel.ButtonSize = new System.Drawing.Size(79, 79);
            this.buttonPrintSizeCancel.Checked = false;
            this.buttonPrintSizeCancel.DatabaseKey = "Common.SmallRedCancel";
            this.buttonPrintSizeCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.buttonPrintSizeCancel.Hilighted = false;
            this.buttonPrintSizeCancel.IdentifierForControl = null;
            this.buttonPrintSizeCancel.Location = new System.Drawing.Point(685, 297);
            this.buttonPrintSizeCancel.Name = "buttonPrintSizeCancel";
            this.buttonPrintSizeCancel.SecureLogging = false;
            this.buttonPrintSizeCancel.Size = new System.Drawing.Size(150, 114);
            this.buttonPrintSizeCancel.StaticContentControl = true;
            this.buttonPrintSizeCancel.TabIndex = 14;
            this.buttonPrintSizeCancel.Text = "transparentLabel2";
            this.buttonPrintSizeCancel.TextAlignLocked = false;
            this.buttonPrintSizeCancel.TextColorKey = null;
            this.buttonPrintSizeCancel.TextDatabaseKey = "Common.Cancel";
            this.buttonPrintSizeCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.IN_STORE_BRAVURA;
            this.buttonPrintSizeCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonPrintSizeCancel.TextMargin = 0;
            this.buttonPrintSizeCancel.TextOpacity = ((byte)(255));
            this.buttonPrintSizeCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeCancel.TextUseParentText = false;
            this.buttonPrintSizeCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeCancel.UseVisualStyleBackColor = true;
            this.buttonPrintSizeCancel.Click += new System.EventHandler(this.buttonPrintSizeCancel_Click);
            // 
            // DialogPrintSizeSelectionXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundDatabaseKey = "Dialog.Background.Question";
            this.ClientSize = new System.Drawing.Size(1330, 452);
            this.Controls.Add(this.buttonPrintSizeCancel);
            this.Controls.Add(this.buttonPrintSizeOK);
            this.Controls.Add(this.PrintSizeField);
            this.Controls.Add(this.labelPrintSizeTitle);
            this.Controls.Add(this.labelPrintSizeType);
            this.Controls.Add(this.buttonUpPrintSize);
            this.Controls.Add(this.buttonDownPrintSize);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogPrintSizeSelectionXL";
            this.Load += new System.EventHandler(this.DialogPrintSizeSelection_Load);
            this.Controls.SetChildIndex(this.buttonDownPrintSize, 0);
            this.Controls.SetChildIndex(this.buttonUpPrintSize, 0);
            this.Controls.SetChildIndex(this.labelPrintSizeType, 0);
            this.Controls.SetChildIndex(this.labelPrintSizeTitle, 0);
            this.Controls.SetChildIndex(this.PrintSizeField, 0);
            this.Controls.SetChildIndex(this.buttonPrintSizeOK, 0);
            this.Controls.SetChildIndex(this.buttonPrintSizeCancel, 0);
            this.ResumeLayout(false);

        }
        #endregion


        private void DialogPrintSizeSelection_Load(object sender, EventArgs e)
        {

        }
        private void buttonUpPrintSize_Click(object sender, System.EventArgs e)
        {
           
            // Up moves toward index zero; stepping past either end is undone by the clamp in
            // changePrintSize.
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
            DialogResult = DialogResult.OK;
            Close();
        }
        private void buttonPrintSizeCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void changePrintSize()
        {
            // Both arrows are enabled first and then at most one is turned off at an end. With
            // three values, an index of 5 becomes 2 and disables Down, and an index of -1 becomes
            // 0 and disables Up.
            if (printSizeValueList.Length > 1)
            {
                buttonUpPrintSize.Enabled = true;
                buttonDownPrintSize.Enabled = true;
                if (printSizeValueIndex >= printSizeValueList.Length - 1)
                {
                    printSizeValueIndex = printSizeValueList.Length - 1;
                    buttonDownPrintSize.Enabled = false;
                }
                else if (printSizeValueIndex <= 0)
                {
                    printSizeValueIndex = 0;
                    buttonUpPrintSize.Enabled = false;
                }
                // The field's text key is the value passed through
                // ProductNameHelper.SetupProductNameOverrideKey.
                PrintSizeField.TextDatabaseKey = ProductNameHelper.SetupProductNameOverrideKey(printSizeValueList[printSizeValueIndex]);
            }
            else if (printSizeValueList.Length == 1)
            {
                // With one value there is nothing to step to, so the index is pinned to 0 and both
                // arrows are off.
                printSizeValueIndex = 0;
                buttonUpPrintSize.Enabled = false;
                buttonDownPrintSize.Enabled = false;
                PrintSizeField.TextDatabaseKey = ProductNameHelper.SetupProductNameOverrideKey(printSizeValueList[printSizeValueIndex]);
            }
            else
            {
                // With an empty list the field keeps whatever key it last had; only the index and
                // arrows change.
                printSizeValueIndex = -1;
                buttonUpPrintSize.Enabled = false;
                buttonDownPrintSize.Enabled = false;
            }
        }

        private void dialogBackground_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// These click and load handlers are wired in InitializeComponent and return without doing
        /// anything.
        /// </summary>
        private void labelPrintSizeTitle_Click(object sender, EventArgs e)
        {
            return;
        }
        private void labelPrintSizeType_Click(object sender, EventArgs e)
        {
            return;
        }

        private void labelPrintSizeValue_Click(object sender, EventArgs e)
        {
            return;
        }

        private void OKbuttonLabel_Click(object sender, EventArgs e)
        {
            return;
        }

        private void CancelButtonLabel_Click(object sender, EventArgs e)
        {
            return;
        }

        private void PrintSizeField_Load(object sender, EventArgs e)
        {
            return;
        }
  }
}
