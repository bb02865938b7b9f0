using System.Data;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// The collection of orders (BO "OrderCollection"): the factory's services that maintain the orders of the
	/// data store (IOrderCollection).
	/// </summary>
	public class OrderCollection : RowCollection, IOrderCollection
	{
		public OrderCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo,
			BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot)
			: base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{
		}

		public void CancelUnstartedOrders()
		{
			m_factory.CancelUnstartedOrders();
		}

		public object[] FindOrdersToResubmit()
		{
			return m_factory.FindOrdersToResubmit();
		}

		public void CleanupOrderResources(object[] orderIdList)
		{
			m_factory.CleanupOrderResources(orderIdList);
		}

		public void CleanupOrderCustomerData(object[] orderIdList)
		{
			m_factory.CleanupOrderCustomerData(orderIdList);
		}

		/// <summary>
		/// Deletes the orders (and what they hold) from the data store.
		/// </summary>
		public void CleanupOrders(object[] orderIdList)
		{
			m_factory.DeleteBOsFromDataStore(m_boInfo, orderIdList);
		}
	}
}
