using System;
using System.Collections;
using System.Drawing;
using System.Text;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
	/// <summary>
	/// One product type's part of an order (a component): the order's products that go to destinations of one
	/// product type (ProductTally.MapToProductType). OmOrderInfo keeps them in ProductFilterListAL; the completed
	/// components queue lists them and the order details screen shows a component's products like an order's.
	/// </summary>
	public class OmFilterInfo : ThumbnailCache.ISupplyRenderables
	{
		private readonly OmOrderInfo m_order;
		private readonly ArrayList m_products = new ArrayList();

		public OmFilterInfo(OmOrderInfo order, ProductTally.ProductType productType)
		{
			m_order = order;
			ProductType = productType;
		}

		/// <summary>The product type of the component's destinations.</summary>
		public ProductTally.ProductType ProductType { get; private set; }

		/// <summary>The component's products (OmProductInfo).</summary>
		public ArrayList Products { get { return m_products; } }

		/// <summary>True when a product of the component goes to a behind-the-counter destination.</summary>
		public bool IsBtc { get; private set; }

		public string ErrorMessage { get { return m_order.ErrorMessage; } }
		public bool IsOrderInError { get { return m_order.IsOrderInError; } }
		public string OrderStateTag { get { return m_order.OrderStateTag; } }

		public string GetOrderNumber()
		{
			return m_order.OrderNumber;
		}

		/// <summary>The preview of the component's first product.</summary>
		public Image PreviewImage
		{
			get { return m_products.Count > 0 ? ((OmProductInfo)m_products[0]).ProdPreviewImage : null; }
		}

		/// <summary>One line a product: the number of copies and the product name.</summary>
		public string GetOutputTotalProdcutDetails()
		{
			StringBuilder details = new StringBuilder();
			foreach (OmProductInfo product in m_products)
			{
				if (details.Length > 0)
					details.Append("\n");
				details.AppendFormat("{0} {1}", product.ProductQuantity, product.ProductName ?? product.OrderedProductName);
			}
			return details.ToString();
		}

		public int GetOutputTotalProdcutCount()
		{
			int count = 0;
			foreach (OmProductInfo product in m_products)
			{
				if (product.Countable)
					count += product.ProductQuantity;
			}
			return count;
		}

		#region ThumbnailCache.ISupplyRenderables

		public int Count { get { return m_products.Count; } }

		public IRenderable GetRenderableImage(int index)
		{
			return index < m_products.Count ? (IRenderable)m_products[index] : null;
		}

		#endregion

		/// <summary>
		/// Splits the order's products into its components, one a product type, in the order of their first product.
		/// </summary>
		public static ArrayList SplitIntoComponents(OmOrderInfo order)
		{
			ArrayList components = new ArrayList();
			foreach (OmProductInfo product in order.Products)
			{
				ProductTally.ProductType type = ProductTypeOf(product.ProductOrigDestination);
				OmFilterInfo component = null;
				foreach (OmFilterInfo existing in components)
				{
					if (existing.ProductType == type)
						component = existing;
				}
				if (component == null)
				{
					component = new OmFilterInfo(order, type);
					components.Add(component);
				}
				component.m_products.Add(product);
				if (IsBehindTheCounter(product.ProductOrigDestination))
					component.IsBtc = true;
			}
			return components;
		}

		private static ProductTally.ProductType ProductTypeOf(string destination)
		{
			try
			{
				return ProductTally.MapToProductType(destination);
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogWarn("No product type for destination '{0}': {1}", destination, ex.Message);
				return ProductTally.ProductType.LocalThermal;
			}
		}

		private static bool IsBehindTheCounter(string destination)
		{
			if (string.IsNullOrEmpty(destination))
				return false;
			try
			{
				string btc = DestinationMgr.Mgr.GetPropertyForDestination(destination, eDestinationProperty.BehindTheCounter.ToString());
				return string.Equals(btc, "true", StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogWarn("IsBehindTheCounter '{0}': {1}", destination, ex.Message);
				return false;
			}
		}

		private static LoggingHelper GetLoggingHelper
		{
			get { return new LoggingHelper("OmFilterInfo"); }
		}
	}
}
