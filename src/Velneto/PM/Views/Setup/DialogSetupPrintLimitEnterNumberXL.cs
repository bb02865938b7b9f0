/*
 * A numeric keypad dialog for the print limit. Typing is capped at three characters. On OK,
 * FinalValidate accepts only a number within the minimum and maximum and stores it in limitNumber;
 * otherwise it shows a range message that names the maximum. The bounds come either from
 * BasicSettings or from the caller.
 */
using System;
using Velneto.PM.Views.Keyboards;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.Drawing;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    public class DialogSetupPrintLimitEnterNumberXL : NumericKeyboardXL
    {
        protected int _limitNumber;
        public int limitNumber
        {
            get { return _limitNumber; }
            set { _limitNumber = value; }
        }
        private BasicSettings helperClass;
        protected int minNumber;
        protected int maxNumber;

        private LoggingHelper _logger = null;
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// The bounds are read once, here; the caller reads limitNumber after a successful
        /// validation.
        /// </summary>
        public DialogSetupPrintLimitEnterNumberXL()
        {
            _logger = new LoggingHelper("DialogSetupPrintLimitEnterNumber");
            helperClass = new BasicSettings();
            minNumber = helperClass.MinNumberPrintLimit;
            maxNumber = helperClass.MaxNumberPrintLimit;
        }


        /// <summary>
        /// The bounds passed in take the place of the BasicSettings values.
        /// </summary>
        public DialogSetupPrintLimitEnterNumberXL(int minPrintLimit, int maxPrintLimit)
            : base()
        {
            _logger = new LoggingHelper("DialogSetupPrintLimitEnterNumber");
            minNumber = minPrintLimit;
            maxNumber = maxPrintLimit;
        }

        public override string InitText()
        {
            return base.InitText();
        }

        public override string InitTitle()
        {
            return "DialogPrintLimit.Title";
        }

        public override String ChangeText(String originText, KEY_ID key)
        {
            
            // Keys other than OK and BACK are ignored once three characters are in the text, so at
            // most three characters can be entered; OK and BACK always reach the base keyboard.
            if (key != KEY_ID.KEY_OK && key != KEY_ID.KEY_BACK)
            {
                if (originText.Length >= 3)
                    return originText;
            }
            

            return base.ChangeText(originText, key);
        }

        public override bool FinalValidate(string text)
        {
            bool result = false;
            int val = 0;
            // Empty text fails. Otherwise the value must lie within minNumber and maxNumber
            // inclusive: with bounds 1 and 500, "500" passes and "501" fails.
            if (!text.Equals(""))
            {
                val = Convert.ToInt32(text);
                if ((val >= minNumber) && (val <= maxNumber))
                {
                    result = true;
                }
            }

            if (result == false)
            {
                String[] args = new String[1];
                // Only the maximum is substituted into the range message.
                args[0] = maxNumber.ToString();
                KioskMessageBoxXL m = new KioskMessageBoxXL();
                m.TextColor = Color.White;
                m.LabelDatabaseKeys = "Common.Yes";
                m.ButtonDatabaseKeys = "Dialog.Button.OK";
                m.BackgroundDatabaseKey = "Dialog.Background.Alert";

                m.MessageDatabaseKey = _mm.GetTextStringSubst(
                    "PrintLimit.ConfirmLimitRange", args);
                 
                m.ShowDialog();
                m.Dispose();
                m = null;
            }
            else
            {
                // limitNumber changes only on success, so a rejected entry leaves the previous
                // value.
                limitNumber = val;
            }


            return result;

        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogSetupPrintLimitEnterNumberXL));
            // 
            // DialogSetupPrintLimitEnterNumber
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(917, 946);
            this.Name = "DialogSetupPrintLimitEnterNumberXL";
        }
        #endregion

        
    }
}
