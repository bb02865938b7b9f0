namespace Velneto.RetailPlatform.Analytics
{
    /// <summary>
    /// Tracks what the customer sees and does on a screen for usage analytics: a view of a screen of an
    /// application, and an event (category, actor, action and an optional value) on it.
    /// </summary>
    public interface IAnalytics
    {
        /// <summary>Whether hits carry the retailer's id.</summary>
        bool IsRetailerIdIncluded { get; set; }

        void TrackView(string appId, string viewId);

        /// <summary>A view that may start a new analytics session.</summary>
        void TrackView(string appId, string viewId, bool startSession);

        void TrackEvent(string appId, string viewId, string category, string actor, string action);

        void TrackEvent<T>(string appId, string viewId, string category, string actor, string action, T value);
    }
}
