/*
 * A web login that supplies its URL, user agent and browser type, takes each URL it navigates to,
 * and raises LoginEnd.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public interface IWebLogin
    {
        event EventHandler<LoginEventArgs> LoginEnd;

        string LoginURL { get; }
        string UserAgent { get; }
        string WebBrowserType { get; }
        void LoginNavigating(String navigationUrl);
    }
}
