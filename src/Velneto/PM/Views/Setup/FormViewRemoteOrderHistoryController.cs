/*
 * Controller for the remote order history form. It only passes the navigator to its base, and its
 * entry hook does nothing.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;



namespace Velneto.PM.Views.Setup
{
    public class FormViewRemoteOrderHistoryController : SetupKioskFormController, FormViewRemoteOrderHistory.IController
    {
        public FormViewRemoteOrderHistoryController(Navigator navigator)  : base(navigator)
        {
        }

        public virtual void EnteringForm()
        {
        }

    }
}
