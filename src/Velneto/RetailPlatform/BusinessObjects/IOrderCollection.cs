using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("ABA0318B-0686-441c-B1ED-FAEE2EC5CFA0"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IOrderCollection : IRowCollection
	{
		#region BOFactory services to maintain order collections

		void CancelUnstartedOrders();
		object[] FindOrdersToResubmit();
		/// <summary>
		/// The caller must pack all order IDs, including sub-orders, into the input orderIdList. This method will
		/// then delete all non-zero "DataStoreId" entities associated with each order and sub-order it finds. These
		/// DataStores are external files and must be deleted by OrderManager before calling the BOFactory services to
		/// cleanup the BOs.
		/// </summary>
		void CleanupOrderResources(object[] orderIdList);

		/// <summary>
		/// The caller must pack all order IDs, including sub-orders, into the input orderIdList. This method will
		/// then delete all non-zero "CustomerInfoId" entities associated with each order and sub-order it finds. These
		/// CustomerInfos are external files and must be deleted by OrderManager before calling the BOFactory services to
		/// cleanup the BOs.
		/// </summary>
		void CleanupOrderCustomerData(object[] orderIdList);

		/// <summary>
		/// The caller must pack all order IDs, including sub-orders, into the input orderIdList
		/// </summary>
		void CleanupOrders(object[] orderIdList);

		#endregion
	}
}
