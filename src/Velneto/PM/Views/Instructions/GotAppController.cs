/*
 * Drives a dialog form for the Wi-Fi flow. It requests no view change on start, fills message
 * placeholders from the base class's WifiStringSubsts, and turns the pressed button into a
 * navigation.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
    public class GotAppController : WifiControllerBase, Velneto.PM.CommonForms.FormDialog.IController
    {
        #region Constructor
        public GotAppController(Navigator navigator)
            : base(navigator)
        {
        }
        #endregion

        public ViewChange InitializeKioskFormView()
        {
        ViewChange changeType = new ViewChange();
       	return changeType;
        }

        public string[] GetMessageArgs()
        {
        return WifiStringSubsts;
        }

        /// <summary>
        /// Button index 0 navigates "skip", and every other index, negative ones included,
        /// navigates "continue".
        /// </summary>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if (buttonpressed == 0)
            {
                Navigate("skip");
            }
            else
            {
                Navigate("continue");
            }
        }
    }
}
