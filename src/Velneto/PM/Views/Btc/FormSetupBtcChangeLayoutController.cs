/*
 * Reuses the generic change-layout setup controller for BTC by replacing its helper with a new
 * ChangeLayoutHelper marked IsBTC.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.Btc
{
    public class FormSetupBtcChangeLayoutController : FormSetupChangeLayoutController
    {
        public FormSetupBtcChangeLayoutController(Navigator navigator) : base(navigator)
        {
            _helper = new ChangeLayoutHelper();
            // Set in the constructor, before any other call on the helper.
            _helper.IsBTC = true;
        }
    }
}
