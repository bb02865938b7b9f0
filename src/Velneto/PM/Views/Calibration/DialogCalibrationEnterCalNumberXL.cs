/*
 * A numeric keypad dialog that collects a patch number. It accepts at most three characters and,
 * on confirmation, asks a freshly prepared calibration interface whether the number is acceptable.
 * An accepted value is stored for the caller to read through patchNumber. A rejected or empty
 * entry shows an alert and returns false from FinalValidate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.PM.Views.Keyboards;
using Velneto.PM.CalibrationInterface;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Calibration
{
    public class DialogCalibrationEnterCalNumberXL : NumericKeyboardXL
    {
        /// <summary>
        /// Backing value for patchNumber. It starts at 0 and changes only when FinalValidate
        /// accepts a number.
        /// </summary>
        private int _patchNumber;

        public int patchNumber
        {
            get { return _patchNumber; }
            set { _patchNumber = value; }
        }

        public DialogCalibrationEnterCalNumberXL():base()
        {
        }

        public override string InitText()
        {
            return base.InitText();
        }

        public override string InitTitle()
        {
            return "";
        }

        /// <summary>
        /// Input is passed to the base handler only while the text is shorter than three
        /// characters, which caps the entry at three. CLR always passes through, so a full field
        /// can still be cleared. Example: with "123", any key other than CLR leaves "123"
        /// unchanged.
        /// </summary>
        public override string ChangeText(string originText, KEY_ID key)
        {
            if (key == KEY_ID.CLR || originText.Length < 3)
            {
                return base.ChangeText(originText, key);
            }
            return originText;
        }

        public override bool FinalValidate(string text)
        {
            // A new calibration interface is created and prepared on every confirmation, before
            // checkPatchNumber is asked about the value.
            ICalibrationInterface iCal = new CalibrationInterfaceObject();
            iCal.prepareCalibration();
            bool number_valid = false;
            int value = 0;
            // Empty text skips the conversion and stays invalid, so it leads to the alert below.
            if (!text.Equals(""))
            {
                value = (int)Convert.ChangeType(text, typeof(int));
                number_valid = iCal.checkPatchNumber(value);
            }
            if (!number_valid)
            {
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL msgBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
                msgBox.TextColor = System.Drawing.Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.MessageDatabaseKey = "PrinterSetup.MessageInvalidNumber";
                msgBox.ShowDialog();
            }
            else
            {
                // Written only on success, so after a rejected try patchNumber keeps the last
                // accepted value.
                patchNumber = value;
            }
            return number_valid;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogCalibrationEnterCalNumberXL));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(1330, 452);
            this.Name = "DialogCalibrationEnterCalNumberXL";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

        }
        #endregion
    }
}
