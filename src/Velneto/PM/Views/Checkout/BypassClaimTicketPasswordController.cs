using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using System.Timers;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Summary description for BypassClaimTicketPasswordController.
    /// </summary>
    public class BypassClaimTicketPasswordController : ControllerBase, Velneto.PM.Views.Keyboards.NumericKeyboard.IController
    {

        // inject the Navigator into the controller
        public BypassClaimTicketPasswordController(Navigator navigator) : base(navigator)
        {
        }

        #region IController Members

        public ViewChange ShouldShowView()
        {
            bool ok;
            bool errorBypassEnabled;
            bool passwordEnabled;

            errorBypassEnabled = ReceiptSettingHelper.BypassErrorEnabled;
            passwordEnabled = PasswordSettings.PrintPasswordEnabled;

            ok = (!errorBypassEnabled) && passwordEnabled;

            if (ok)
                return ViewChange.Show;
            else
            {
                State["ClaimPrinted"] = true;  //tell the printing function that the password was entered.
                Navigate("continue");
                return ViewChange.NoShow;
            }
        }

        public bool IsPasswordCorrect(string entered)
        {
            // If so go to the next view
            if (PasswordSettings.PrintPassword == entered)
            {
                State["ClaimPrinted"] = true;  //tell the printing function that the password was entered.
                Navigate("continue");
                return true;
            }
            return false;
        }

        public void Cancel()
        {
            Navigate("cancel");
        }

        #endregion

    }
}
