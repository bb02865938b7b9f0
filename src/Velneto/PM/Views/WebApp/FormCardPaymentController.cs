/*
 * Looks up card-payment data on a thread-pool thread and reports it to subscribers, then navigates
 * to a completion view with the outcome. The navigation arguments and WebApp credentials come from
 * the shared State, and Sdk lazily builds one SDK instance from those values. BeginCardPayment
 * records in _paid whether the lookup succeeded, and NavigateWithPaymentCompleted turns that flag
 * into a "result" redirect parameter, so it should be called after the event has fired. The event
 * is raised on the worker thread, not on the caller's thread.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Threading;
using System.Web;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.WebApp;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.WebApp
{
    public class FormCardPaymentController : KioskFormController, ICardPaymentController
    {
        /// <summary>
        /// Created on first use through Log.
        /// </summary>
        private ILoggingHelper _log;

        /// <summary>
        /// Built once by Sdk and then reused, so State changes made after the first access are not
        /// picked up.
        /// </summary>
        private WebAppSdk _webAppSdk;

        private ApiResponse _response;

        /// <summary>
        /// Written only on the worker thread, and it stays false until a lookup returns Success.
        /// </summary>
        private bool _paid;

        public FormCardPaymentController(Navigator nav) : base(nav)
        {
        }

        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                    _log = new LoggingHelper("FormGetFilesController");

                return _log;
            }
        }

        private IWebAppSdk Sdk
        {
            get
            {
                // Want to make the SDK
                if (this._webAppSdk == null)
                {
                    // Missing items?
                    if (!this.State.Contains("WebApp.ClientID") || !this.State.Contains("WebApp.AccessToken"))
                    {
                        // Log the missing items.
                        if (!this.State.Contains("WebApp.ClientID"))
                            Log.LogErr("get_Sdk - State does not contain a client ID.");

                        // Each key is checked on its own so that every missing item is logged.
                        if (!this.State.Contains("WebApp.AccessToken"))
                            Log.LogErr("get_Sdk - State does not contain an access token.");

                        // Need some default
                        _webAppSdk = new WebAppSdk();
                    }
                    else
                    {
                        // Get the Web app SDK
                        _webAppSdk = new WebAppSdk((string)this.State["WebApp.ClientID"], (string)this.State["WebApp.AccessToken"]);
                    }

                    // The config key is applied in both branches whenever State holds it.
                    if (this.State.Contains("WebApp.CfgClientKey"))
                        _webAppSdk.CfgClientKey = (string)this.State["WebApp.CfgClientKey"];
                }
                return _webAppSdk;
            }
        }

        private ApiNavigationEventArgs NavigationArgs
        {
            get
            {
                if (!this.State.Contains("WebApp.ApiNavigationArgs"))
                    return null;

                return (ApiNavigationEventArgs)this.State["WebApp.ApiNavigationArgs"];
            }
        }

        private void RaiseCardPaymentData(ApiResponse response, string redirectUrl)
        {
            if (CardPaymentData == null)
                return;

            // Each subscriber gets its own args instance, and an exception thrown by one handler
            // stops the later ones.
            foreach (EventHandler<CardPaymentEventArgs> d in CardPaymentData.GetInvocationList())
                d(this, new CardPaymentEventArgs(response, redirectUrl));
        }

        private void Navigate(String navigateTo, string paymentStatus)
        {
            // This yields an empty collection, so any earlier RedirectParams in State are replaced
            // outright.
            NameValueCollection par = System.Web.HttpUtility.ParseQueryString("");
            par["result"] = paymentStatus;
            this.State["WebApp.RedirectParams"] = par;

            Navigate(navigateTo);
        }
        public event System.EventHandler<CardPaymentEventArgs> CardPaymentData;

        /// <summary>
        /// This is called whenever the view that is attached to this controller is activated from
        /// a backward navigation event.
        /// </summary>
        public void ViewActivated()
        {
        }

        public void BeginCardPayment()
        {
            // Overall strategy - kick off a thread from the thread pool, 
            // call the WebApp SDK to get the current card payment data and raise the event when we have data
            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    ApiNavigationEventArgs args = NavigationArgs;
                    if (args == null)
                    {
                        Log.LogErr("BeginCardPayment - State does not contain navigation arguments.");
                        // The failure is reported through the same event as a response that
                        // carries the exception, with a null redirect URL.
                        _response = new ApiResponse(new WebException("State does not contain navigation arguments.", WebExceptionStatus.UnknownError));
                        RaiseCardPaymentData(_response, null);
                        return;
                    }

                    _response = ((IWebAppSdkEventHandler)Sdk).GetCardPaymentData(args);

                    // Any status other than Success counts as not paid.
                    _paid = (_response.ExceptionStatus == WebExceptionStatus.Success);

                    // The redirect URL is built from the request URL of the same navigation
                    // arguments.
                    RaiseCardPaymentData(_response, Sdk.CreateRedirectURL(args.RequestUrl));
                });
        }

        public void NavigateWithPaymentCompleted()
        {
            // For example, if the lookup succeeded, RedirectParams holds result=paid. If this is
            // called before the worker finishes, _paid is still false and the result is not_paid.
            Navigate("PaymentCompleted", _paid ? "paid" : "not_paid");
        }
    }
}
