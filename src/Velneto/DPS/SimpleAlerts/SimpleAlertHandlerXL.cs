/*
 * A separate, lazily created singleton for the XL views whose Instance hides the base one, so the
 * two Instance properties give distinct handlers, each with its own alert queue and state.
 */
namespace Velneto.DPS.SimpleAlerts
{
    /// <summary>The simple-mode alert handler of the XL (1920x1080) views.</summary>
    public class SimpleAlertHandlerXL : SimpleAlertHandler
    {
        private static SimpleAlertHandlerXL _instance;

        protected SimpleAlertHandlerXL()
        {
        }

        public static new SimpleAlertHandlerXL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SimpleAlertHandlerXL();
                return _instance;
            }
        }
    }
}
