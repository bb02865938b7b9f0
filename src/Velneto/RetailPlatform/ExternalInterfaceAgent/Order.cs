/*
 * Concrete serializable order that keeps line items, asset files and contacts in three ArrayLists
 * created by the constructor, alongside header values such as dates, totals, currency, taxes and
 * fulfiller. Each list follows the same pattern: Add appends and returns the new count, Get and
 * index-based Remove check the index against the count and throw IndexOutOfRangeException,
 * object-based Remove defers to ArrayList.Remove, and the enumerable and enumerator properties
 * expose the live list. Totals are stored as given; nothing here derives them from the line items.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.PersistentDataStructures;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class Order : PersistentDataStructure, IOrder2
	{
		private DateTime m_orderDateTime;

		private uint m_priority;

		private string m_velnetoExportOrderId;
		private object m_velnetoOrderId;

		private ArrayList m_assets;
		private ArrayList m_contacts;
		private ArrayList m_lineItems;
		private DateTime m_committedDeliveryDate;
		private string m_currency;
		private decimal m_orderSubtotal;
		private IOrderTax[] m_orderTaxes;
		private decimal m_orderTotal;


		/// <summary>
		/// Starting every list and the tax array empty rather than null lets counts, enumeration
		/// and OrderTaxes reads work on a fresh order.
		/// </summary>
		public Order()
		{
			m_assets = new ArrayList();
			m_contacts = new ArrayList();
			m_lineItems = new ArrayList();

			m_orderTaxes = new IOrderTax[0];
		}

		public DateTime OrderDateTime
		{
			get { return m_orderDateTime; }
			set { m_orderDateTime = value; }
		}

		public uint Priority
		{
			get { return m_priority; }
			set { m_priority = value; }
		}

		public string VelnetoExportOrderId
		{
			get { return m_velnetoExportOrderId; }
			set { m_velnetoExportOrderId = value; }
		}

		public object VelnetoOrderId
		{
			get { return m_velnetoOrderId; }
			set { m_velnetoOrderId = value; }
		}

		public string ExternalReferenceID { get; set; }

		/// <summary>
		/// Returns the count after adding, not the new item's index: the first asset returns 1 and
		/// is read back with GetAsset(0).
		/// </summary>
		public uint AddAsset(IOrderAssetFile asset)
		{
			m_assets.Add(asset);
			return (uint) m_assets.Count;
		}

		public uint AddContact(IContact contact)
		{
			m_contacts.Add(contact);
			return (uint) m_contacts.Count;
		}

		public uint AddLineItem(IOrderLineItem lineItem)
		{
			m_lineItems.Add(lineItem);
			return (uint) m_lineItems.Count;
		}

		public uint AssetCount
		{
			get { return (uint) m_assets.Count; }
		}

		/// <summary>
		/// Returns the list itself, not a copy; adding or removing while a foreach over it is
		/// running makes the ArrayList enumerator throw InvalidOperationException.
		/// </summary>
		public IEnumerable AssetIEnumerable
		{
			get { return m_assets; }
		}

		public IEnumerator AssetIEnumerator
		{
			get { return m_assets.GetEnumerator(); }
		}

		/// <summary>
		/// Set this to the time of expected fulfillment.  Consider this just as an ETA -- this should adjust
		/// as the actual time nears.
		/// </summary>
		public DateTime CommittedDeliveryDate
		{
			get { return m_committedDeliveryDate; }
			set { m_committedDeliveryDate = value; }
		}

		public uint ContactCount
		{
			get { return (uint) m_contacts.Count; }
		}

		public IEnumerable ContactIEnumerable
		{
			get { return m_contacts; }
		}

		public IEnumerator ContactIEnumerator
		{
			get { return m_contacts.GetEnumerator(); }
		}

		public string Currency
		{
			get { return m_currency; }
			set { m_currency = value; }
		}

		/// <summary>
		/// The index is unsigned, so only the upper bound needs checking; with two contacts, index
		/// 1 returns the second and index 2 throws.
		/// </summary>
		public IContact GetContact(uint index)
		{
			if (index < ContactCount)
			{
				return (IContact) m_contacts[(int) index];
			}
			throw new IndexOutOfRangeException(
				string.Format("GetContact - pass in index out of range. Index:{0} ListItemCount:{1}.", index, ContactCount));
		}

		public IOrderAssetFile GetAsset(uint index)
		{
			if (index < AssetCount)
			{
				return (IOrderAssetFile) m_assets[(int) index];
			}
			throw new IndexOutOfRangeException(
				string.Format("GetAsset - pass in index out of range. Index:{0} ListItemCount:{1}.", index, AssetCount));
		}

		public IOrderLineItem GetLineItem(uint index)
		{
			if (index < LineItemCount)
			{
				return (IOrderLineItem) m_lineItems[(int) index];
			}
			throw new IndexOutOfRangeException(
				string.Format("GetLineItem - pass in index out of range. Index:{0} ListItemCount:{1}.", index, LineItemCount));
		}

		public uint LineItemCount
		{
			get { return (uint) m_lineItems.Count; }
		}

		public IEnumerable LineItemIEnumerable
		{
			get { return m_lineItems; }
		}

		public IEnumerator LineItemIEnumerator
		{
			get { return m_lineItems.GetEnumerator(); }
		}

		public decimal OrderSubTotal
		{
			get { return m_orderSubtotal; }
			set { m_orderSubtotal = value; }
		}

		/// <summary>
		/// The setter accepts null, which replaces the empty-array default.
		/// </summary>
		public IOrderTax[] OrderTaxes
		{
			get { return m_orderTaxes; }
			set { m_orderTaxes = value; }
		}

		public decimal OrderTotal
		{
			get { return m_orderTotal; }
			set { m_orderTotal = value; }
		}

		/// <summary>
		/// Removes the first entry equal to the argument and does nothing if none matches, unlike
		/// the index overload, which throws.
		/// </summary>
		public void RemoveAsset(IOrderAssetFile asset)
		{
			m_assets.Remove(asset);
		}

		public void RemoveAsset(uint index)
		{
			if (index < AssetCount)
			{
				m_assets.RemoveAt((int) index);
			}
			else
			{
				throw new IndexOutOfRangeException(
					string.Format("RemoveAsset - pass in index out of range. Index:{0} ListItemCount:{1}.", index,
					              AssetCount));
			}
		}

		public void RemoveContact(IContact contact)
		{
			m_contacts.Remove(contact);
		}

		public void RemoveContact(uint index)
		{
			if (index < ContactCount)
			{
				m_contacts.RemoveAt((int) index);
			}
			else
			{
				throw new IndexOutOfRangeException(
					string.Format("RemoveContact - pass in index out of range. Index:{0} ListItemCount:{1}.", index,
					              ContactCount));
			}
		}

		public void RemoveLineItem(IOrderLineItem lineItem)
		{
			m_lineItems.Remove(lineItem);
		}

		/// <summary>
		/// Removing shifts every later item down by one, so with four items the former index 3
		/// becomes index 2 after removing index 2; stored indices into this list then refer to
		/// different entries.
		/// </summary>
		public void RemoveLineItem(uint index)
		{
			if (index < LineItemCount)
			{
				m_lineItems.RemoveAt((int) index);
			}
			else
			{
				throw new IndexOutOfRangeException(
					string.Format("RemoveLineItem - pass in index out of range. Index:{0} ListItemCount:{1}.", index,
					              LineItemCount));
			}
		}

		/// <summary>
		/// These auto-properties start null, and ManifestAlreadyUploaded false, until set.
		/// </summary>
		public Fulfiller Fulfiller { get; set; }
		public string PaymentMethod { get; set; }
		public string OrderNumber { get; set; }
		public bool ManifestAlreadyUploaded { get; set; }
	}
}
