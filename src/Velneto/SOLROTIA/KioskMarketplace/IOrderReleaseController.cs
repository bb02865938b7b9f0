/*
 * Declares the view lifecycle callbacks, and the contract the order release view uses to get its
 * start URL, answer browser credential requests and leave the screen.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Solrerio;

namespace Velneto.SOLROTIA.KioskMarketplace
{
    public interface IViewLifecycle
    {
        void ViewInitialize();
        void ViewActivated();
        void ViewRemoved();
    }

    public interface IOrderReleaseController
    {
        void AuthenticationCredentialsRequestedHandler(WebControlAuthenticationEventArgs args);
        string InitUrl { get; }
        void Close();
    }
}
