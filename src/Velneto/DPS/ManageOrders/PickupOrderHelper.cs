namespace Velneto.DPS.ManageOrders
{
	/// <summary>The station's one notice of picked-up orders: the pickup queue's screens drop an order when it is picked up.</summary>
	public class PickupOrderHelper
	{
		private static readonly PickupOrderHelper _instance = new PickupOrderHelper();

		public static PickupOrderHelper Instance
		{
			get { return _instance; }
		}

		public event OrderPickedupEventHandler OnOrderPickedup;
	}
}
