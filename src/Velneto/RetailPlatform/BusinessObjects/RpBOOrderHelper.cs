/*
 * Loads one order business object through a BO factory and reads its child objects (products,
 * customer, fulfiller, attributes) and related lookup collections. Init must run first: it stores
 * the id and the loaded order, and the getters that read the order's children return null while
 * that order is null (before Init, after a failed load, or after Dispose). Lookups into factory
 * collections build filter strings, pass each value through Quote, and return the first matching
 * row or null.
 */
using System;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// Reads an order's business objects through the BO factory (see IRpBOOrderHelper).
	/// </summary>
	public class RpBOOrderHelper : IRpBOOrderHelper4
	{
		private IBOFactory mFactory = new BOFactory();
		private IRow mOrder;
		/// <summary>
		/// Stays -1 until Init runs; Init stores the id even when the load fails, so OrderId can
		/// hold an id whose Order is null.
		/// </summary>
		private int mOrderId = -1;

		public bool Init(int orderId)
		{
			mOrderId = orderId;
			mOrder = mFactory.GetBO("Order", orderId, false) as IRow;
			return mOrder != null;
		}

		public int OrderId
		{
			get { return mOrderId; }
		}

		public IRow Order
		{
			get { return mOrder; }
		}

		public IProductCollection ProductColl
		{
			get { return mOrder == null ? null : mOrder.GetChild("ProductCollection", false) as IProductCollection; }
		}

		public IRow Customer
		{
			get { return mOrder == null ? null : mOrder.GetChild("Customer", false) as IRow; }
		}

		public IRow Fulfiller
		{
			get { return mOrder == null ? null : mOrder.GetChild("Fulfiller", false) as IRow; }
		}

		public IRowCollection OutgoingProductMapColl
		{
			get { return mFactory.GetBO("OutgoingProductMapCollection", false) as IRowCollection; }
		}

		public IRow GetProduct(int productId)
		{
			IProductCollection products = ProductColl;
			return products == null ? null : products.TryToFindProduct(productId);
		}

		public IRow GetProductInfo(int productId)
		{
			IRow product = GetProduct(productId);
			// A missing product or an empty identifier returns null before the info collection is
			// queried.
			string productIdentifier = product == null ? null : product["productIdentifier"] as string;
			if (string.IsNullOrEmpty(productIdentifier))
				return null;
			IRowCollection infos = (IRowCollection)mFactory.GetBO("ProductInfoCollection", true);
			IRow[] rows = infos.GetRows(true, "ProductIdentifier='" + Quote(productIdentifier) + "'");
			return rows == null || rows.Length == 0 ? null : rows[0];
		}

		public IProductCollection GetProductFulfillCollection(IBOFactory factory, int orderId, string workerName)
		{
			// A null factory falls back to this helper's own factory; the order is loaded again
			// here, whether or not Init has run.
			IRow order = (factory ?? mFactory).GetBO("Order", orderId, false) as IRow;
			return order == null ? null : order.GetChild("ProductCollection", false) as IProductCollection;
		}

		public string GetOrderAttribute(string name)
		{
			IRowCollection attributes = mOrder == null ? null : mOrder.GetChild("OrderAttributeCollection", false) as IRowCollection;
			if (attributes == null)
				return null;
			IRow[] rows = attributes.GetRows(true, "attributeName='" + Quote(name) + "'");
			return rows == null || rows.Length == 0 ? null : rows[0]["attributeValue"] as string;
		}

		public string GetProductProperty(string productIdentifier, string destination, string propertyName, bool fallBackToProduct)
		{
			string filter = "ProductIdentifier='" + Quote(productIdentifier) + "' AND PropertyName='" + Quote(propertyName) + "'";
			if (!string.IsNullOrEmpty(destination))
			{
				string value = Value("ProductDestinationPropertyCollection", filter + " AND Destination='" + Quote(destination) + "'");
				// A destination value that is found is returned as is. If none is found,
				// fallBackToProduct true goes on to the plain product property, and false returns
				// null.
				if (value != null || !fallBackToProduct)
					return value;
			}
			return Value("ProductPropertyCollection", filter);
		}

		private string Value(string collection, string filter)
		{
			IRow[] rows = ((IRowCollection)mFactory.GetBO(collection, true)).GetRows(true, filter);
			return rows == null || rows.Length == 0 ? null : rows[0]["PropertyValue"] as string;
		}

		private static string Quote(string value)
		{
			// Doubles single quotes so the value stays one literal inside the filter, e.g. O'Neil
			// becomes O''Neil; null becomes an empty string.
			return (value ?? "").Replace("'", "''");
		}

		public void Dispose()
		{
			// Only the order reference is cleared; mOrderId and the factory remain, so order-based
			// getters return null afterwards.
			mOrder = null;
		}
	}
}
