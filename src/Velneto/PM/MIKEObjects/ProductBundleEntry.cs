/*
 * Collects the product instances of one product ID and destination for one bundle entry and splits
 * their copies between the bundle and single products. ProductAddedAudit takes a product only if
 * it supports IProductBundleSupport, is not held already, and matches the ID and destination
 * ignoring case. ProductRemovedAudit drops a product and sets its quantity in the bundle back to
 * 0. Each change redistributes the copies and then tells the associated bundle. Nothing is
 * distributed while ProductInfoForBundle is null.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// One entry of a product bundle: the products of one product id and destination that the session's products
	/// put into the bundle, up to the entry's maximum quantity, first come first in; the rest of their copies stay
	/// single products.
	/// </summary>
	public class ProductBundleEntry : IProductBundleEntry
	{
		private string _productID;
		private string _productDestination;
		private string _mediaType;
		private string _workflowName;
		private ISession _session;
		private IProductBundle _bundle;
		private IProductInfo _productInfoForBundle;
		private int _maximumQuantity;
		/// <summary>
		/// Insertion order is the priority Distribute follows: earlier products fill the bundle
		/// first.
		/// </summary>
		private ArrayList _products = new ArrayList();
		private LoggingHelper _log = new LoggingHelper("ProductBundleEntry");

		public ProductBundleEntry(string productID, string productDestination, string mediaType, string workflowName, ISession ssn)
		{
			_productID = productID;
			_productDestination = productDestination;
			_mediaType = mediaType;
			_workflowName = workflowName;
			_session = ssn;
		}

		public string ProductID { get { return _productID; } }
		public string ProductDestination { get { return _productDestination; } }
		public string ProductMediaType { get { return _mediaType; } }
		public string Workflow { get { return _workflowName; } }
		public ISession Session { get { return _session; } }

		public IProductBundle AssociatedProductBundle
		{
			get { return _bundle; }
			set { _bundle = value; }
		}

		public IProductInfo ProductInfoForBundle
		{
			get { return _productInfoForBundle; }
			set { _productInfoForBundle = value; }
		}

		public int MaximumProductQuantityInBundle
		{
			get { return _maximumQuantity; }
			set
			{
				_maximumQuantity = value;
				// This only redistributes; the bundle is not told through ProductBundleModified.
				Distribute();
			}
		}

		public int CurrentProductQuantityInBundle
		{
			get
			{
				int quantity = 0;
				// The cast holds because ProductAddedAudit admits only products that support
				// IProductBundleSupport.
				foreach (IProductBundleSupport product in _products)
					quantity += product.GetQuantityInBundle();
				return quantity;
			}
		}

		public IProductInstance[] ProductsInBundleEntry()
		{
			return (IProductInstance[])_products.ToArray(typeof(IProductInstance));
		}

		public void ProductQuantityChanged(IProductInstance product)
		{
			// A product outside this entry is ignored.
			if (_products.Contains(product))
				Changed();
		}

		public void ProductAddedAudit(IProductInstance product)
		{
			IProductBundleSupport support = product as IProductBundleSupport;
			if (support == null || _products.Contains(product)
				|| !string.Equals(product.ProductID, _productID, StringComparison.OrdinalIgnoreCase)
				|| !string.Equals(product.ProductDestination, _productDestination, StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			// The product is linked to this entry before it counts, so the distribution that
			// follows reaches it.
			support.ProductBundleEntryForProduct = this;
			_products.Add(product);
			Changed();
		}

		public void ProductRemovedAudit(IProductInstance product)
		{
			if (!_products.Contains(product))
				return;
			_products.Remove(product);
			// Without bundle info, no quantity was ever set, so there is nothing to reset.
			if (_productInfoForBundle != null)
				((IProductBundleSupport)product).SetQuantityInBundle(_productInfoForBundle, 0);
			Changed();
		}

		private void Changed()
		{
			Distribute();
			if (_bundle != null)
				_bundle.ProductBundleModified(this);
		}

		// the bundle takes the copies of its products in the order they came, up to its maximum
		private void Distribute()
		{
			if (_productInfoForBundle == null)
				return;
			// For example, a maximum of 5 with products of quantity 3 and 4 gives 3 to the first
			// (2 left), 2 to the second (0 left) and 0 to any later one. A negative maximum gives
			// every product 0.
			int left = _maximumQuantity;
			foreach (IProductInstance product in _products)
			{
				int inBundle = Math.Max(0, Math.Min(product.Quantity, left));
				try
				{
					((IProductBundleSupport)product).SetQuantityInBundle(_productInfoForBundle, inBundle);
					// The count drops only when setting succeeded, so a failed product's share
					// goes to the products after it.
					left -= inBundle;
				}
				catch (Exception e)
				{
					_log.LogErr("Cannot put {0} copies of {1} into the bundle: {2}", inBundle, _productID, e.Message);
				}
			}
		}
	}
}
