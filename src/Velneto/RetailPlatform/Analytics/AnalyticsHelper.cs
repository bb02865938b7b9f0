using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.RetailPlatform.Analytics
{
    /// <summary>The analytics object of a task: the one its State holds under Analytics_Object, if any.</summary>
    public static class AnalyticsHelper
    {
        public const string StateKey = "Analytics_Object";

        public static IAnalytics GetAnalytics(State state)
        {
            if (state == null || !state.Contains(StateKey))
                return null;
            return state[StateKey] as IAnalytics;
        }
    }
}
