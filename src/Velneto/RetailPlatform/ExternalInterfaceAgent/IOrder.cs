/*
 * Contract for a full order on top of IOrderToExport: three indexed collections (line items,
 * assets, contacts), each with add, remove by index or object, get, count and enumeration, plus
 * delivery date, currency, totals and taxes.
 */
using System;
using System.Collections;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Order holding line items, assets, contacts and totals.
	/// </summary>
	public interface IOrder : IOrderToExport
	{
		/// <summary>
		/// In Order the returned value is the count after adding, one more than the new item's
		/// zero-based index.
		/// </summary>
		uint AddLineItem(IOrderLineItem lineItem);

		/// <summary>
		/// Removing by index shifts later items down, so indices held elsewhere change meaning.
		/// </summary>
		void RemoveLineItem(uint index);

		void RemoveLineItem(IOrderLineItem lineItem);

		IOrderLineItem GetLineItem(uint index);

		uint LineItemCount
		{
			get;
		}

		IEnumerable LineItemIEnumerable
		{
			get;
		}

		IEnumerator LineItemIEnumerator
		{
			get;
		}

		uint AddAsset(IOrderAssetFile asset);

		void RemoveAsset(uint index);

		void RemoveAsset(IOrderAssetFile asset);

		IOrderAssetFile GetAsset(uint index);

		uint AssetCount
		{
			get;
		}

		IEnumerable AssetIEnumerable
		{
			get;
		}

		IEnumerator AssetIEnumerator
		{
			get;
		}

		uint AddContact(IContact contact);

		void RemoveContact(uint index);

		void RemoveContact(IContact contact);

		IContact GetContact(uint index);

		uint ContactCount
		{
			get;
		}

		IEnumerable ContactIEnumerable
		{
			get;
		}

		IEnumerator ContactIEnumerator
		{
			get;
		}

		DateTime CommittedDeliveryDate
		{
			get;
			set;
		}

		string Currency
		{
			get;
			set;
		}

		decimal OrderTotal
		{
			get;
			set;
		}

		decimal OrderSubTotal
		{
			get;
			set;
		}

		IOrderTax[] OrderTaxes
		{
			get;
			set;
		}
	}
}
