using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.WebApp.Scripting
{
    /// <summary>
    /// The base of the objects the kiosk adds to a web app's page for its script to call (e.g. the kiosk marketplace's
    /// launching page, LaunchingPageJsApi): a call becomes a script event (its name and the data the page sent) for the
    /// screen that hosts the page.
    /// </summary>
    [ComVisible(true)]
    public class JavascriptSdk : IScriptingObject
    {
        public event Action<string, object> ScriptEvent;

        protected void RaiseScriptingEvent(string evt, object data)
        {
            Action<string, object> handler = ScriptEvent;
            if (handler != null)
            {
                handler(evt, data);
            }
        }
    }
}
