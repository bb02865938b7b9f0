/*
 * Declares the members a controller exposes: a start address, a close action, and a handler for
 * credential requests.
 */
using Velneto.RetailPlatform.Gui.Web;

namespace Velneto.PM.Views.KioskMarketplace
{
    public interface IOrderReleaseController
    {
        string InitUrl { get; }

        void Close();

        void AuthenticationCredentialsRequestedHandler(WebControlAuthenticationEventArgs args);
    }
}
