/*
 * Browser lifecycle and session operations of the web app controller. Each event has a handler on
 * IWebAppHost with a matching signature.
 */
using System;
using Velneto.RetailPlatform.Gui.Web;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The methods and events for the controller of the web app.
    /// </summary>
    public interface IWebAppController
    {
        event EventHandler<InitializeEventArgs> InitializationEnded;

        event EventHandler<BrowserNavigationEventArgs> NavigationError;

        event EventHandler<SdkResponseEventArgs> ConfigurationUploaded;

        event EventHandler<Velneto.RetailPlatform.WebApp.ApiNavigationEventArgs> SessionEnded;

        event Action PutOrderInformationStarted;

        event EventHandler<SdkResponseEventArgs> PutOrderInformationEnded;

        event Action ClearCookies;

        void BeginInitialize();

        /// <summary>
        /// These three methods take sender and args pairs, so they match the browser control's
        /// event signatures.
        /// </summary>
        void BrowserNavigating(object sender, WebControlEventArgs e);

        void BrowserNavigated(object sender, WebControlEventArgs e);

        void BrowserDocumentLoaded(object sender, EventArgs e);

        void CancelSession();
    }
}
