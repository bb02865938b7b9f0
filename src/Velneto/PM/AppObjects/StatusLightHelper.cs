using ALARMOBJECTSLib;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The order station's side of the status light (the light tower, StatusLightSupport): a lab alarm raised for an
    /// order (the XL active queue's cube paper alarm, 165) lights "order needs attention".
    /// </summary>
    public class StatusLightHelper
    {
        private static readonly StatusLightHelper _instance = new StatusLightHelper();

        public static StatusLightHelper Instance
        {
            get { return _instance; }
        }

        public void NotifyOfRaisedAlarm(IEpxAlarm alarm)
        {
            StatusLightSupport.Instance.OrderNeedsAttention = true;
        }

        /// <summary>Whether orders are in production (the PRINENOR active queue's status light timer sets it, 172).</summary>
        public bool ActiveOrdersExist { get; set; }

        /// <summary>Shows on the status light what the station last told it: orders in production light "fulfilling".</summary>
        public void UpdateStatusLights()
        {
            StatusLightSupport.Instance.OrderFulfillmentInProgress = ActiveOrdersExist;
        }
    }
}
