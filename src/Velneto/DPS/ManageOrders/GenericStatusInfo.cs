/*
 * Holds an order id with a generic event component and event value, all set once by the
 * constructor and then exposed only through read-only properties.
 */
namespace Velneto.DPS.ManageOrders
{
	using EPXORDERSTATUSLib;


	/// <summary>
	/// Summary description for GenericStatusInfo.
	/// </summary>
	public class GenericStatusInfo
	{
		/// <summary>
		/// The -1 default is always overwritten, since the single constructor assigns the passed
		/// order id.
		/// </summary>
		private int m_OrderId = -1;
		EpxGenericEventComponent m_Component;
		EpxGenericEvents m_Event;

		public GenericStatusInfo(int orderId, EpxGenericEventComponent component, EpxGenericEvents genericEvent)
		{
			this.m_OrderId = orderId;
			this.m_Component = component;
			this.m_Event = genericEvent;
		}

		public int OrderId
		{
			get
			{
				return m_OrderId;
			}
		}

		public EpxGenericEventComponent Component
		{
			get
			{
				return m_Component;
			}
		}

		public EpxGenericEvents GenericEvent
		{
			get
			{
				return m_Event;
			}
		}
	}
}
