// Stand-in for the kiosk's Google Analytics client (Velneto.RetailPlatform.Analytics.GoogleAnalytics): the analytics
// service is not rebuilt here; the views and events it is given are written to the log and sent nowhere.
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Analytics
{
    public class GoogleAnalytics : IAnalytics
    {
        private static LoggingHelper _log = new LoggingHelper("GoogleAnalytics");
        private readonly string _application;
        private readonly string _kioskId;

        public GoogleAnalytics(string application, string kioskId)
        {
            _application = application;
            _kioskId = kioskId;
            IsRetailerIdIncluded = true;
        }

        public bool IsRetailerIdIncluded { get; set; }
        public string SoftwareName { get; set; }
        public string SoftwareVersion { get; set; }

        public void TrackView(string appId, string viewId)
        {
            TrackView(appId, viewId, false);
        }

        public void TrackView(string appId, string viewId, bool startSession)
        {
            _log.LogDebug("{0} {1}: view {2}/{3}{4} (not sent)", _application, _kioskId, appId, viewId, startSession ? ", new session" : "");
        }

        public void TrackEvent(string appId, string viewId, string category, string actor, string action)
        {
            _log.LogDebug("{0} {1}: event {2}/{3} {4} {5} {6} (not sent)", _application, _kioskId, appId, viewId, category, actor, action);
        }

        public void TrackEvent<T>(string appId, string viewId, string category, string actor, string action, T value)
        {
            _log.LogDebug("{0} {1}: event {2}/{3} {4} {5} {6} = {7} (not sent)", _application, _kioskId, appId, viewId, category, actor, action, value);
        }
    }
}
