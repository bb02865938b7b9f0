using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Gui.Web
{
    /// <summary>
    /// A navigation of a web control: the URL and the status it ended with.
    /// </summary>
    public class WebControlEventArgs : EventArgs
    {
        public WebControlEventArgs()
        {
            NavigationStatus = 200;
        }

        public int NavigationStatus { get; set; }

        public string NavigationURL { get; set; }
    }

    /// <summary>
    /// A text input element of the page gained or lost the focus.
    /// </summary>
    public class WebControlInputEventArgs : EventArgs
    {
        public WebControlInputEventArgs(string elementId, string elementType, bool isNextFocusedElementAnInputElement)
        {
            ElementId = elementId;
            ElementType = elementType;
            IsNextFocusedElementAnInputElement = isNextFocusedElementAnInputElement;
        }

        public string ElementId { get; private set; }

        public string ElementType { get; private set; }

        /// <summary>
        /// Whether the element that has (or takes) the focus is a text input, so that the keyboard stays.
        /// </summary>
        public bool IsNextFocusedElementAnInputElement { get; private set; }
    }

    /// <summary>
    /// A server (or proxy) asks for credentials; the handler fills them in and allows the authentication.
    /// </summary>
    public class WebControlAuthenticationEventArgs : EventArgs
    {
        public WebControlAuthenticationEventArgs(string host, int port, string scheme, string realm)
        {
            Host = host;
            Port = port;
            Scheme = scheme;
            Realm = realm;
        }

        public string Host { get; private set; }
        public int Port { get; private set; }
        public string Scheme { get; private set; }
        public string Realm { get; private set; }

        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsAuthenticationAllowed { get; set; }
    }

    /// <summary>
    /// Raises an event to each of its handlers; a handler that throws doesn't keep the others from it.
    /// </summary>
    internal static class RaiseEvents
    {
        public static List<Exception> Raise<T>(EventHandler<T> evt, object sender, T args) where T : EventArgs
        {
            List<Exception> errors = new List<Exception>();
            if (evt == null)
                return errors;
            foreach (EventHandler<T> handler in evt.GetInvocationList())
            {
                try
                {
                    handler(sender, args);
                }
                catch (Exception e)
                {
                    errors.Add(e);
                }
            }
            return errors;
        }

        public static void Raise(EventHandler evt, object sender, EventArgs args)
        {
            if (evt == null)
                return;
            foreach (EventHandler handler in evt.GetInvocationList())
            {
                try
                {
                    handler(sender, args);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Raises the event on the thread pool; the caller doesn't wait for the handlers.
        /// </summary>
        public static void RaiseAsync<T>(EventHandler<T> evt, object sender, T args) where T : EventArgs
        {
            if (evt == null)
                return;
            System.Threading.ThreadPool.QueueUserWorkItem(state => Raise(evt, sender, args));
        }
    }
}
