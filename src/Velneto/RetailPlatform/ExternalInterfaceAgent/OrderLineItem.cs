/*
 * Serializable line item that stores quantity, prices, totals, taxes and index references as plain
 * properties; no total is computed from quantity or unit price here.
 */
using System;
using System.Collections;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class OrderLineItem : IOrderLineItem
	{
		private uint[] m_assetIndices;
		private string m_code;
		private string m_description;
		private uint m_quantity;
		private uint[] m_referenceOrderLineItemIndices;
		private string m_sku;
		private decimal m_subtotal;
		private IOrderTax[] m_taxes;
		private decimal m_total;
		private decimal m_unitPrice;
		private IOrderTax[] m_unitTaxes;
		private decimal m_unitTotal;

		/// <summary>
		/// Array properties start empty, not null, so callers can read Length or loop without a
		/// null check; Type is set to PRODUCT, which is value 0 and so matches the default anyway.
		/// </summary>
		public OrderLineItem()
		{
			m_assetIndices = new uint[0];
			m_referenceOrderLineItemIndices = new uint[0];
			m_taxes = new IOrderTax[0];
			m_unitTaxes = new IOrderTax[0];
			Type = OrderLineItemType.PRODUCT;
		}

		/// <summary>
		/// The getter returns the stored array itself, so editing its elements edits this item.
		/// </summary>
		public uint[] AssetIndicies
		{
			get { return m_assetIndices; }
			set { m_assetIndices = value; }
		}

		public string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// Not set by the constructor, so it stays null until assigned.
		/// </summary>
		public ArrayList ProductAttributesList { get; set; }

		public uint Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}

		/// <summary>
		/// These are positions of other line items in the order, so they stay valid only while
		/// items ahead of them are not removed.
		/// </summary>
		public uint[] ReferenceOrderLineItemIndicies
		{
			get { return m_referenceOrderLineItemIndices; }
			set { m_referenceOrderLineItemIndices = value; }
		}

		public string SKU
		{
			get { return m_sku; }
			set { m_sku = value; }
		}

		public decimal Subtotal
		{
			get { return m_subtotal; }
			set { m_subtotal = value; }
		}

		public IOrderTax[] Taxes
		{
			get { return m_taxes; }
			set { m_taxes = value; }
		}

		public decimal Total
		{
			get { return m_total; }
			set { m_total = value; }
		}

		public OrderLineItemType Type { get; set; }

		public decimal UnitPrice
		{
			get { return m_unitPrice; }
			set { m_unitPrice = value; }
		}

		public IOrderTax[] UnitTaxes
		{
			get { return m_unitTaxes; }
			set { m_unitTaxes = value; }
		}

		public decimal UnitTotal
		{
			get { return m_unitTotal; }
			set { m_unitTotal = value; }
		}
	}
}
