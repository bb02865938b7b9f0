/*
 * Controller for a dialog form that leaves the view unchanged, supplies no message arguments and
 * navigates with "continue" whichever button is pressed.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.LabMgr;

using LABMANAGERSERVICELib;

namespace Velneto.DPS.EnterOrder
{
    public class FormRemoveMediaController : FormDPSBaseController, Velneto.DPS.CommonForms.FormDialog.IController
    {
        private const int _BUTTON_CONTINUE = 0;
        private const string _NAV_CONTINUE = "continue";

        public FormRemoveMediaController(Navigator navigator)
            : base(navigator)
        {
        }

        #region IController Members

        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.NoChange;
        }

        /// <summary>
        /// Both branches navigate with "continue", so the value of buttonpressed never changes
        /// where the form goes.
        /// </summary>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if (buttonpressed == _BUTTON_CONTINUE)
            {
                Navigate(_NAV_CONTINUE);
            }
            else
            {
                Navigate(_NAV_CONTINUE);
            }
        }

        /// <summary>
        /// Returns null rather than an empty array.
        /// </summary>
        public string[] GetMessageArgs()
        {
            return null;
        }
        #endregion
    }
}
