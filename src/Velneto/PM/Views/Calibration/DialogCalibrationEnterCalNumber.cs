using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.AppObjects;
using Velneto.PM.CalibrationInterface;
using Velneto.PM.CalibrationValue;
using System.Drawing;

namespace Velneto.PM.Views.Calibration {
    public class DialogCalibrationEnterCalNumber : NumericKeyboard 
    {
        /// <summary>
        /// Patch Number Keyed in.
        /// </summary>
        private int _patchNumber;
        public int patchNumber 
        {
          get 
          { 
              return _patchNumber; 
          }
          set 
          { 
              _patchNumber = value; 
          }
        }

        public DialogCalibrationEnterCalNumber() 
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
        /// When key on keypad is pressed, it may change text.
        /// This funciton define how text may be modified when a key was pressed on the keypad
        /// This funciton should return the desire Text sting after key was first pressed.
        /// </summary>
        /// <param name="originText"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public override string ChangeText(string originText, KEY_ID key)
        {
            // check the length of input number
            if ((key == KEY_ID.KEYID_BACK) || (originText.Length < 3))
                return base.ChangeText(originText, key);
            else
                return originText;
        }

        /// <summary>
        /// This function is like a final check of the text when user click the OK button
        /// If this function return false, user should not be able to click the OK button
        /// </summary>
        /// <param name="text"></param> The text entered
        /// <returns></returns>
        public override bool FinalValidate(string text)
        {
            bool bInv;
            ICalibrationInterface bInter = new CalibrationInterfaceObject();
            bInter.prepareCalibration();
            bInv = false;
            int patchNum = 0;

            if (!text.Equals(""))
            {
                patchNum = (int)Convert.ChangeType(text, typeof(int));
                bInv = bInter.checkPatchNumber(patchNum);
            }

            if (!bInv)
            {
                // Prepare the message for the dialog alert box.
                KioskMessageBox pccMsg = new KioskMessageBox();
                pccMsg.TextColor = Color.White;
                pccMsg.LabelDatabaseKeys = "Common.OK";
                pccMsg.ButtonDatabaseKeys = "Dialog.Button.OK";
                pccMsg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                pccMsg.MessageDatabaseKey = "PrinterSetup.MessageInvalidNumber";
                pccMsg.ShowDialog();
            }
            else
            {
                patchNumber = patchNum;
            }
            return bInv;
        }
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogCalibrationEnterCalNumber));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(600, 566);
            this.Name = "DialogCalibrationEnterCalNumber";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

        }
    }
}
