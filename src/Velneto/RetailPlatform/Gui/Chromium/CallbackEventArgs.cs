/*
 * Carries a request id, event name and untyped payload as event arguments, assigned directly to
 * public fields.
 */
using System;

namespace Velneto.RetailPlatform.Gui.Chromium
{
    internal class CallbackEventArgs : EventArgs
    {
        public string RequestId;
        public string EventName;
        /// <summary>
        /// Typed as object, so handlers must cast it themselves.
        /// </summary>
        public object Data;
        public CallbackEventArgs(string requestId, string eventName, object data)
        {
            this.RequestId = requestId;
            this.EventName = eventName;
            this.Data = data;
        }
    }
}
