/*
 * Hosts the kiosk marketplace web app and turns an "onsetwebapp" script event into temporary web
 * app configuration. Page events arrive at ExternalScriptingObject_ScriptEvent. Every other event
 * signals the shared wait handle and goes to the base class. "onsetwebapp" is queued as a task
 * that calls SetWebApp and, on success, navigates to "continue". SetWebApp clears the WebAppTemp
 * config section, validates the JSON, writes its values there and points State
 * "WebApp.CfgClientKey" at that section. NavigatingAway waits up to three seconds on the shared
 * handle, then removes a "cookies_cleared" session flag. ViewActivated resets the
 * once-per-activation guard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.WebApp;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WebApp;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Web.Script.Serialization;

namespace Velneto.PM.Views.KioskMarketplace
{
    public class KioskMarketplaceController : WebAppHostController, IViewController
    {
        /// <summary>
        /// Config section that SetWebApp clears and refills; on success this name is also stored
        /// under State "WebApp.CfgClientKey".
        /// </summary>
        public const string Cfg_Key_Temp_WebApp = "WebAppTemp";

        /// <summary>
        /// ShowThisView is true only when State "WebApp.CfgClientKey" holds exactly this name.
        /// </summary>
        protected const string _CFG_KEY_NAME = "KioskMarketplace";

        private const string _LOG_SOURCE = "KioskMarketplaceController";

        private const string _ANALYTICS_VIEW_ID = "FormKioskMarketplace";

        /// <summary>
        /// Created on first use by the Log property.
        /// </summary>
        private ILoggingHelper _log;

        /// <summary>
        /// Set once SetWebApp succeeds, so a later "onsetwebapp" in the same activation is ignored;
        /// ViewActivated clears it.
        /// </summary>
        private bool _isWebAppSet;

        private const string _NAV_CONTINUE = "continue";

        #region -- private Threading.AutoResetEvent _waitForScriptHandler -
                
        /// <summary>
        /// Serves both as the lock that orders event intake against NavigatingAway and as the
        /// signal NavigatingAway waits on; it starts signaled, so a wait before any event returns
        /// at once.
        /// </summary>
        private AutoResetEvent _waitForScriptHandler = new AutoResetEvent(true);

        #endregion

        #region -- Public Constructors --
        public KioskMarketplaceController(Navigator nav)
            : base(nav)
        {
        }
        #endregion

        #region -- Private Variables --

        #region ILoggingHelper Log
        /// <summary>
        /// Builds the logging helper on first access and reuses it afterwards.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                return _log ?? (_log = new LoggingHelper(_LOG_SOURCE));
            }
        }
        #endregion
        #endregion

        #region WebAppHostController Overrides

        protected override string AnalyticsViewID { get { return _ANALYTICS_VIEW_ID; } }

        /// <summary>
        /// Uses the marketplace start address when Sdk implements IKioskMarketplaceSdk, otherwise
        /// the base class address.
        /// </summary>
        protected override string InitUrl
        {
            get
            {
                return Sdk is IKioskMarketplaceSdk
                    ? ((IKioskMarketplaceSdk)Sdk).KioskMarketplaceInitUrl
                    : base.InitUrl;
            }
        }

        protected override void ExternalScriptingObject_ScriptEvent(string evt, object data)
        {
            Log.LogDebug("ExternalScriptingObject_ScriptEvent() - evt:'" + evt + "'.");

            lock (_waitForScriptHandler)
            {
                Log.LogDebug("ExternalScriptingObject_ScriptEvent() - inside lock.");

                var isSetWebApp = false;
                // Only "onsetwebapp" gets special handling; every other event name leaves the flag
                // false.
                switch (evt)
                {
                    case "onsetwebapp":
                        isSetWebApp = true;
                        break;
                }

                // Other events signal any waiter and are passed to the base class at once, still
                // inside the lock.
                if (!isSetWebApp)
                {
                    _waitForScriptHandler.Set();
                    base.ExternalScriptingObject_ScriptEvent(evt, data);
                    return;
                }
            }

            // The "onsetwebapp" work runs later on the task queue, outside the lock, so the
            // calling thread returns without parsing JSON or navigating.
            TaskQueue.Queue.AddTask(new Task(new Task.TaskHandler((task, args) =>
            {
                Log.LogDebug("ExternalScriptingObject_ScriptEvent() - handling event.");
                switch (evt)
                {
                    case "onsetwebapp":
                        // A repeated request returns the existing true result without parsing the
                        // data again.
                        if (_isWebAppSet)
                        {
                            Log.LogInfo("ExternalScriptingObject_ScriptEvent() - web app has already been set. Ignoring this second request.");
                            return _isWebAppSet;
                        }
                        _isWebAppSet = SetWebApp(data as string);
                        // Navigation happens only on success; after a failure the view stays, and
                        // the handle is still signaled below.
                        if (_isWebAppSet)
                        {
                            Log.LogDebug("ExternalScriptingObject_ScriptEvent() - navigating to 'continue'.");
                            NavigateTo(_NAV_CONTINUE);
                        }
                        break;
                }

                // Wakes a NavigatingAway that is blocked in WaitOne.
                _waitForScriptHandler.Set();

                return _isWebAppSet;
            }), null));
        }

        protected override void NavigatingAway(string uipNavigateValue)
        {
            // The empty lock blocks until any event handler that is inside its locked section has
            // finished dispatching or queueing.
            lock (_waitForScriptHandler)
            {
                // do nothing
            }

            // After 3000 ms without a signal this logs a warning and continues navigating anyway.
            if (!_waitForScriptHandler.WaitOne(3000))
            {
                Log.LogWarn("NavigatingAway - timed out waiting for the script handler to store configuration information.");
            }

            // The session or its "session-state" table may be absent; either null skips the
            // cleanup.
            var s = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable h = null;
            if (s != null)
            {
                h = (Hashtable)s.GetBusinessObject("session-state");
            }
            // The "cookies_cleared" flag is removed before the base class performs the navigation.
            if (h != null && h.ContainsKey("cookies_cleared"))
            {
                Log.LogDebug("NavigatingAway - removing the 'cookies_cleard' session state key.");
                h.Remove("cookies_cleared");
            }

            base.NavigatingAway(uipNavigateValue);
        }

        /// <summary>
        /// Parse the json param into the web app configuration data.
        /// </summary>
        protected bool SetWebApp(string json)
        {
            // The old client settings are cleared first, so every later failure return leaves no
            // web app configured.
            try
            {
                // Remove the previous client info.
                if (State.Contains("WebApp.CfgClientKey"))
                {
                    State.Remove("WebApp.CfgClientKey");
                }
                Cfg.DeleteValue(Cfg_Key_Temp_WebApp, "client_id");
                Cfg.DeleteValue(Cfg_Key_Temp_WebApp, "client_key");
                Cfg.DeleteValue(Cfg_Key_Temp_WebApp, "web_init_url");
                Cfg.DeleteValue(Cfg_Key_Temp_WebApp, "auth_url");
                Cfg.DeleteValue(Cfg_Key_Temp_WebApp, "cancel_url");
                Cfg.DeleteValue(Cfg_Key_Temp_WebApp, "web_nav_completed_timeout_ms");
            }
            catch (Exception ex)
            {
                var sb = new StringBuilder();
                sb.AppendLine("SetWebApp - exception deleting existing web app configuration data.");
                sb.Append(ex.ToString());
                Log.LogErr(sb.ToString());
                return false;
            }

            // This is checked only after the clearing, so blank input still wipes the previous
            // configuration.
            if (string.IsNullOrWhiteSpace(json))
            {
                Log.LogWarn("SetWebApp - the json string is null or empty.");
                return false;
            }

            Dictionary<string, object> webAppData = null;
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // A JSON object deserializes to Dictionary<string, object>; an array or scalar
                // fails the cast and gives null.
                webAppData = jss.DeserializeObject(json) as Dictionary<string, object>;
            }
            catch (Exception ex)
            {
                var sb = new StringBuilder();
                sb.AppendLine("SetWebApp - exception deserializing the JSON to a Dictionary<string,object>.");
                sb.Append(ex.ToString());
                Log.LogErr(sb.ToString());
                return false;
            }
            if (webAppData == null)
            {
                var sb = new StringBuilder();
                sb.AppendLine("SetWebApp - the json string could not be converted to a Dictionary<string,object>.");
                sb.Append("json: ");
                sb.Append(json);
                Log.LogWarn(sb.ToString());
                return false;
            }

            // "auth", "init_session" and "cancel_session" are stored under auth_url, web_init_url
            // and cancel_url.
            var requiredKeys = new string[] { "client_id", "client_key", "auth", "init_session", "cancel_session" };

            // Each missing key is logged on its own before the method returns false.
            var missingKeys = requiredKeys.Where(requiredKey => !webAppData.Keys.Contains(requiredKey));
            if (0 < missingKeys.Count())
            {
                foreach (var key in missingKeys)
                {
                    var sb = new StringBuilder();
                    sb.AppendFormat("SetWebApp - the json string does not include the '{0}' property.{1}", key, Environment.NewLine);
                    Log.LogWarn(sb.ToString());
                }

                return false;
            }

            // Each value must be a non-blank string: "client_id": 42 casts to null and is
            // rejected.
            var invalidKeys = requiredKeys.Where(requiredKey => string.IsNullOrWhiteSpace(webAppData[requiredKey] as string));
            if (0 < invalidKeys.Count())
            {
                foreach (var key in invalidKeys)
                {
                    var t = new StringBuilder();
                    t.AppendFormat("SetWebApp - the json string does not include a valid value for the '{0}' property.{1}", key, Environment.NewLine);
                    Log.LogWarn(t.ToString());
                }

                return false;
            }

            try
            {
                // State points at the section before any value is written; the catch removes that
                // pointer if a write throws.
                State["WebApp.CfgClientKey"] = Cfg_Key_Temp_WebApp;
                Cfg.SetString(Cfg_Key_Temp_WebApp, "client_id", webAppData["client_id"] as string);
                Cfg.SetString(Cfg_Key_Temp_WebApp, "client_key", webAppData["client_key"] as string);
                Cfg.SetString(Cfg_Key_Temp_WebApp, "web_init_url", webAppData["init_session"] as string);
                Cfg.SetString(Cfg_Key_Temp_WebApp, "auth_url", webAppData["auth"] as string);
                Cfg.SetString(Cfg_Key_Temp_WebApp, "cancel_url", webAppData["cancel_session"] as string);
                // "nav_timeout" is optional. 5000 or "5000" is stored; "abc" parses to 0, and zero
                // or negative values are not stored, so the deleted setting stays absent.
                int navTimeout = -1;
                if (webAppData.ContainsKey("nav_timeout"))
                {
                    if (webAppData["nav_timeout"] is int)
                    {
                        navTimeout = Convert.ToInt32(webAppData["nav_timeout"]);
                    }
                    else if (webAppData["nav_timeout"] is string)
                    {
                        int.TryParse(webAppData["nav_timeout"] as string, out navTimeout);
                    }
                    if (0 < navTimeout)
                    {
                        Cfg.SetInt(Cfg_Key_Temp_WebApp, "web_nav_completed_timeout_ms", navTimeout);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the State pointer is rolled back; values already written stay in the
                // section.
                if (State.Contains("WebApp.CfgClientKey"))
                {
                    State.Remove("WebApp.CfgClientKey");
                }
                var sb = new StringBuilder();
                sb.AppendLine("SetWebApp - exception setting web app configuration data.");
                sb.Append(ex.ToString());
                Log.LogErr(sb.ToString());
                return false;
            }

            return true;
        }
        #endregion

        #region IViewController Members

        /// <summary>
        /// Clears the guard so each activation accepts one new "onsetwebapp".
        /// </summary>
        public override void ViewActivated()
        {
            _isWebAppSet = false;
            base.ViewActivated();
        }

        public bool ShowThisView
        {
            get
            {
                // A missing key or any other value gives false.
                return State.Contains("WebApp.CfgClientKey") && State["WebApp.CfgClientKey"] as string == _CFG_KEY_NAME;
            }
        }
        #endregion
    }
}
