using System;
using System.Collections;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// The ProductBundle contains and manages Product Bundle Entries.
	/// </summary>
	public class ProductBundle : IProductBundle
	{
		//session for managing the bundle
		private ISession _session;
		private LoggingHelper _eventLogger;
		//this is the bundle's name, this string is used in the error-message that the
		//product bundle will generate
		private string _bundleName;

		//this is the data for the product bundle
		private string _productID;
		private string _productDestination;
		private string _mediaType;
		private string _workflowName;

		//indicates whether this product bundle is contributing to the order, these variables track state
		private bool _productBundleEnabled;
		//this contains all of the bundled behavior the group-operates upon.
		private ArrayList _productBundleEntries;

		//this is the IProductInfo that corresponds to this product bundle.
		private IProductInfo _productInfoForBundle;

		
		public ProductBundle(string bundleName, string productID, string productDestination, string mediaType, string workflowName, ISession ssn)
		{
			_bundleName=bundleName;
			_productID = productID;
			_productDestination = productDestination;
			_mediaType = mediaType;
			_workflowName = workflowName;
			_session = ssn;
			_eventLogger = new LoggingHelper("ProductBundle");

			_productBundleEntries = new ArrayList();

                		
			//set up the IProductInfo that is called by the audit mechanism to this class
			_productInfoForBundle = new Velneto.RetailPlatform.ShoppingCart.ProductInfo();
			_productInfoForBundle.ProductTag = _productID;
			_productInfoForBundle.ProductDestinationTag = _productDestination;
			_productInfoForBundle.NumberOfCopies = 0;
			Velneto.PM.ShoppingCart.IKpkProductData kpkProductData = _productInfoForBundle as Velneto.PM.ShoppingCart.IKpkProductData;
			if(kpkProductData!=null)
				kpkProductData.ProductCreator = _workflowName;
		}

		public string BundleName
		{
			get {return _bundleName;}
		}

		public string ProductID
		{
			get {return _productID;}
		}

		public string ProductDestination
		{
			get {return _productDestination;}
		}

		public string ProductMediaType
		{
			get {return _mediaType;}
		}

		public string Workflow
		{
			get {return _workflowName;}
		}

		public Velneto.PM.Common.Session.ISession Session
		{
			get {return _session;}
		}

		public bool BundleEnabled
		{
			get 
			{
				return this._productBundleEnabled;
			}
			set 
			{
				if(_productBundleEnabled!=value)
				{
					_productBundleEnabled=value;

					//update state of related data
					if(_productBundleEnabled)
                    { 
                        _productInfoForBundle.NumberOfCopies=1;
                    }
					else
                    { 
                        _productInfoForBundle.NumberOfCopies=0;
                    }
				}
			}
		}//BundleEnabled

		public IProductBundleEntry[] BundleEntries()
		{
			return (IProductBundleEntry[])(_productBundleEntries.ToArray(typeof(IProductBundleEntry)));
		}

		public void AddBundleEntry(IProductBundleEntry newBundleEntry)
		{
			_productBundleEntries.Add(newBundleEntry);
			newBundleEntry.ProductInfoForBundle = _productInfoForBundle;
			newBundleEntry.AssociatedProductBundle = this;
		}

		public void RemoveBundleEntry(IProductBundleEntry bundleEntryToRemove)
		{
			try
			{
				_productBundleEntries.Remove(bundleEntryToRemove);
				bundleEntryToRemove.ProductInfoForBundle=null;
				bundleEntryToRemove.AssociatedProductBundle=null;
			}
			catch(Exception e)
			{
				this._eventLogger.LogErr("RemoveBundleEntry - exception removing IProductBundleEntry, exception = " + e.ToString());
			}
		}

		public void ProductAdded(IProductInstance product)
		{
			//loop over BundleEntries, call ProductAddedAudit() on each
			for(int i=0; i<_productBundleEntries.Count; i++)
			{
				IProductBundleEntry pbe = (IProductBundleEntry)_productBundleEntries[i];
				pbe.ProductAddedAudit(product);
			}
		}

		public void ProductRemoved(IProductInstance product)
		{
			//loop over bundle entries, call ProductRemovedAudit() on each
			for(int i=0; i<_productBundleEntries.Count; i++)
			{
				IProductBundleEntry pbe = (IProductBundleEntry)_productBundleEntries[i];
				pbe.ProductRemovedAudit(product);
			}
		}

		public void ProductBundleModified(IProductBundleEntry productBundleEntry)
		{
			//the passed bundle entry has potentially changed state, we have to consider the activate/deactivate
			//state of this bundle of bundle entries

			// If the product bundle is totally disabled return right away.  This is a feature that typically
			//  indicates the user does not want this
			// behavior to be part of the order.
			if(this._productBundleEnabled==false)
				return;

			//determine whether or not there are any enabled bundle entries
			bool anyBundleEntryEnabled = false;

			//test the bundle entries, see if any are enabled
			for(int i=0; i<this._productBundleEntries.Count; i++)
			{
				IProductBundleEntry pbe = this._productBundleEntries[i] as IProductBundleEntry;
				if(pbe!=null)
				{
					if(pbe.CurrentProductQuantityInBundle>0)
					{
						//we've found a bundle entry that is enabled, this bundle of bundle entries
						//should have its product added
						anyBundleEntryEnabled=true;
						break;
					}
				}
			}

			//If an entry in the list is enabled, then we have to add this product bundle to the cart
			//If no bundle entries are enabled, we have to remove this product bundle from the cart
			if(anyBundleEntryEnabled==true)
			{
				if(this.ProductInfoIsInCart()==false)
				{
					AddProductToCart();
				}
			}//if
			else
			{//no bundle entries are enabled right now
				if(this.ProductInfoIsInCart()==true)
				{
					RemoveProductFromCart();
				}
			}
			
			
		}//ProductBundleModified


		//This function determines whether or not the ProductInfo for this
		//	bundle entry is currently in the cart
		protected bool ProductInfoIsInCart()
		{
			bool productIsInCart = false;

			//Inquire of the Shopping Cart
			try
			{
				IShoppingCart theShoppingCart = (IShoppingCart)this._session.GetBusinessObject("shopping-cart");
				productIsInCart = theShoppingCart.IsProductInCart(this._productInfoForBundle);
			}
			catch(Exception e)
			{
				this._eventLogger.LogErr("IsProductInCart - exception accessing the shopping cart session object to audit for containing a product, exception = " + e.ToString());

				//if there's an error getting to the cart, we want to make sure this bundle entry
				//is re-entered
				productIsInCart=false;
			}
			
			return productIsInCart;
		}//ProductInfoIsInCart

		//This helper function is used to add this bundle entry's product to the cart
		protected void AddProductToCart()
		{
			try
			{
				IShoppingCart theShoppingCart = (IShoppingCart)this._session.GetBusinessObject("shopping-cart");
				theShoppingCart.AddProduct(this._productInfoForBundle);
			}
			catch(Exception e)
			{
				this._eventLogger.LogErr("AddProductToCart - exception accessing the shopping cart session object to add a product, exception = " + e.ToString());
			}
		}//AddProductToCart

			
		//This helper function is used to remove this bundle entry's product from the cart
		protected void RemoveProductFromCart()
		{
			try
			{
				IShoppingCart theShoppingCart = (IShoppingCart)this._session.GetBusinessObject("shopping-cart");
				
				int productIndex = theShoppingCart.FindProduct(this._productInfoForBundle);
				if(productIndex>=0)
				{
					theShoppingCart.RemoveProduct(this._productInfoForBundle);
				}
			}
			catch(Exception e)
			{
				this._eventLogger.LogErr("RemoveProductFromCart - exception accessing the shopping cart session object to remove a product, exception = " + e.ToString());
			}
		}//RemoveProductFromCart
	}
}
