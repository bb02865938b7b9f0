using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Thermal
{
    /// <summary>
    /// Numeric keyboard for entering a media catalogue number.
    /// </summary>
    public class DialogSetupMediaCatEnterNumber : NumericKeyboard
    {
        public string val;
        private LoggingHelper _logger;

        public DialogSetupMediaCatEnterNumber()
        {

            _logger = new LoggingHelper("DialogSetupMediaCatEnterNumber");



        }

        public override string InitText()
        {
            return base.InitText();
        }

        public override string InitTitle()
        {

            return "Enter Number";

        }

        /// <summary>
        /// Handles input to the keyboard: backspace removes the last digit, digit keys
        /// append a digit while the text is shorter than 24 characters.
        /// </summary>
        public override string ChangeText(string originText, NumericKeyboard.KEY_ID key)
        {
            // backspace key
            // No carriage return key here - 11 was an extended value - NOT an enter key value.
            // This can cause the Foriegn kbd to exit and cause a crash in the RIP
            if (key == KEY_ID.KEY_BACKSPACE)
            {
                if (originText.Length >= 1)
                {
                    return originText.Substring(0, originText.Length - 1);
                }
            }
            else
            {
                if (originText.Length >= 24)
                {
                    return originText;
                }
                switch (key)
                {
                    case KEY_ID.KEY_0:
                        return originText + "0";
                    case KEY_ID.KEY_1:
                        return originText + "1";
                    case KEY_ID.KEY_2:
                        return originText + "2";
                    case KEY_ID.KEY_3:
                        return originText + "3";
                    case KEY_ID.KEY_4:
                        return originText + "4";
                    case KEY_ID.KEY_5:
                        return originText + "5";
                    case KEY_ID.KEY_6:
                        return originText + "6";
                    case KEY_ID.KEY_7:
                        return originText + "7";
                    case KEY_ID.KEY_8:
                        return originText + "8";
                    case KEY_ID.KEY_9:
                        return originText + "9";
                    default:
                        return originText;
                }

            }
            return originText;


        }

        public override bool FinalValidate(string text)
        {
            val = text;
            return true;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DialogSetupMediaCatEnterNumber));
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = (System.Drawing.Image)(resources.GetObject("$this.BackgroundImage"));
            this.ClientSize = new System.Drawing.Size(600, 566);
            this.Name = "DialogSetupMediaCatEnterNumber";

        }

        #endregion
    }

}
