using System;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.InternetConnector;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.IPR
{
    /// <summary>
    /// Implements a Web Login Capture Device.
    /// </summary>
    public class WebLoginCaptureDevice : IPRCaptureDevice, IWebLogin
    {
        #region IWebLogin Members
        /// <summary>
        /// Gets the login URL.
        /// </summary>
        public string LoginURL
        {
            get { return ((IWebAuthentication)Connector).AuthenticationURL; }
        }

        /// <summary>
        /// Gets the user agent string that is used in HTTPS headers.
        /// </summary>
        public string UserAgent
        {
            get { return ((IWebAuthentication)Connector).UserAgent; }
        }

        /// <summary>
        /// Gets the web browser type.
        /// </summary>
        public string WebBrowserType
        {
            get { return ((IWebAuthentication)Connector).WebBrowserType; }
        }

        /// <summary>
        /// This event is fired when login is completed.
        /// </summary>
        public event EventHandler<LoginEventArgs> LoginEnd;

        /// <summary>
        /// Determine whether login is succeeded based on a given URL.
        /// </summary>
        /// <param name="navigationUrl">The current URL in the browser control</param>
        public void LoginNavigating(string navigationUrl)
        {
            bool success;
            Error error;

            if (((IWebAuthentication)Connector).AuthenticationEnded(navigationUrl, out success, out error))
            {
                if (success)
                {
                    _currentAuthenticationStatus = AuthenticationStatus.Success;
                }
                else if (error == Error.UserDeniedLogin)
                {
                    _currentAuthenticationStatus = AuthenticationStatus.UserDeniedAuthentication;
                }
                else if (error == Error.InvalidUserNameOrPassword)
                {
                    _currentAuthenticationStatus = AuthenticationStatus.Failure;
                }
                else
                {
                    _currentAuthenticationStatus = AuthenticationStatus.NotAuthenticated;
                }

                OnLoginEnd(success);
            }
        }
        #endregion

        #region Event Helper Methods
        /// <summary>
        /// Fire LoginEvent.
        /// </summary>
        private void OnLoginEnd(bool success)
        {
            if (LoginEnd == null)
            {
                return;
            }

            var args = new LoginEventArgs { IsSuccess = success };

            foreach (EventHandler<LoginEventArgs> subscriber in LoginEnd.GetInvocationList())
            {
                try
                {
                    subscriber(this, args);
                }
                catch (Exception ex)
                {
                    Log.LogErr("WebLoginCaptureDevice", "OnLoginEnd", "subscriber threw an exception.{0}{1}", Environment.NewLine, ex);
                }
            }
        }
        #endregion
    }
}
