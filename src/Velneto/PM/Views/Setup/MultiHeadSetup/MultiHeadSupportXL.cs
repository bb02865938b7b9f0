/*
 * Shows a kiosk message dialog and turns the user's button choice into a bool, through one shared
 * instance of this class. ShowErrorMsg picks label and button database keys from the dialog type,
 * passes them with the message and background keys to the dialog, waits for it to close and then
 * reads which button was pressed.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;

# region MultiHeadSupport Class
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class MultiHeadSupportXL
    {
        #region Declaration Section
        LoggingHelper _logger;
        /// <summary>
        /// Shared instance, created on the first read of Sup and returned on every later read.
        /// </summary>
        private static MultiHeadSupportXL _sup = null;
        #endregion

        #region private constructor
        /// <summary>
        /// Private, so instances come only through Sup; the instance gets a logger named
        /// MultiHeadSupport.
        /// </summary>
        private MultiHeadSupportXL()
        {
            _logger = new LoggingHelper("MultiHeadSupport");
        }

        public static MultiHeadSupportXL Sup
        {
            get
            {
                if (_sup == null)
                {
                    _sup = new MultiHeadSupportXL();
                }
                return _sup;
            }
        }
        #endregion 
      

        public bool ShowErrorMsg(MsgDlgYesNo type, string msgDBkey, string bgDBKey)
        {
            string messageLabels = "";
            string messageButtons = "";
            // Each case fills both key lists with the same number of comma-separated entries in
            // the same order; any unlisted type value falls back to the Yes/No pair.
            switch (type)
            {
                case MsgDlgYesNo.YesNo:
                    messageLabels = "Common.Yes,Common.No";
                    messageButtons = "Dialog.Button.Yes,Dialog.Button.No";
                    break;
                case MsgDlgYesNo.Yes:
                    messageLabels = "Common.Yes";
                    messageButtons = "Dialog.Button.Yes";
                    break;
                case MsgDlgYesNo.No:
                    messageLabels = "Common.No";
                    messageButtons = "Dialog.Button.No";
                    break;
                case MsgDlgYesNo.OK:
                    messageLabels = "Common.OK";
                    messageButtons = "Dialog.Button.OK";
                    break;
                default:
                    messageLabels = "Common.Yes,Common.No";
                    messageButtons = "Dialog.Button.Yes,Dialog.Button.No";
                    break;
            }

            KioskMessageBoxXL dlgPrompt = new KioskMessageBoxXL();
            dlgPrompt.TextColor = System.Drawing.Color.White;
            dlgPrompt.LabelDatabaseKeys = messageLabels;
            dlgPrompt.ButtonDatabaseKeys = messageButtons;
            dlgPrompt.MessageDatabaseKey = msgDBkey;
            dlgPrompt.BackgroundDatabaseKey = bgDBKey;
            // Blocks until the dialog closes, so ButtonPressed is read only after the user has
            // chosen.
            dlgPrompt.ShowDialog();

            // Only a ButtonPressed of exactly 1 gives false; every other value gives true,
            // whatever the dialog type.
            if (dlgPrompt.ButtonPressed == 1)
            {
                return false;
            }
            return true;
        }

    }

}
#endregion
