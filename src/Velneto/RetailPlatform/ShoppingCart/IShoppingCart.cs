/*
 * Defines the cart as a chain of interfaces in which each IShoppingCartN extends the one before,
 * so an IShoppingCart7 reference reaches every member. The base level handles IProductInfo entries
 * by int position. Level 3 repeats those operations for IShoppingCartItem, which IProductInfo
 * extends. Later levels add fulfiller data, storage keys, discounts and customer addresses.
 */
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.ShoppingCart
{
	public interface IShoppingCart
	{
		#region Properties

		string Currency  { get; set; }

		int NumberOfProducts  { get; }

		#endregion

		#region Methods

		bool AddProduct(IProductInfo product);
		bool AddProductBefore(int existingProductIndex, IProductInfo newProduct);
		bool InsertProductBefore(int existingProductIndex, IProductInfo newProduct);
		bool InsertProductAfter(int existingProductIndex, IProductInfo newProduct);
		IProductInfo RemoveProduct(IProductInfo productToRemove);
		bool IsProductInCart(IProductInfo productToFind);
		int FindProduct(IProductInfo productToFind);
		/// <summary>
		/// Returns a non-generic ArrayList, so callers must cast each element.
		/// </summary>
		ArrayList FindProducts(string productIdentifier, string destinationTag);

		IProductInfo this[int index]  { get; }

		/// <summary>
		/// Takes a non-generic IComparer; IShoppingCart3 adds an IComparer&lt;IShoppingCartItem&gt;
		/// overload, and both can be called there.
		/// </summary>
		void SortCart(IComparer comparer);

		int NumberOfCharges  { get; }
		ChargeCollection Charges  { get; }

		void SetAttribute(string attrName, object attrValue);
		void SetOrderAttribute(string attrName, string attrValue, Hashtable attributesOfThisAttribute);
		/// <summary>
		/// Values come back as object and must be cast by the caller, while SetOrderAttribute
		/// accepts only string values plus a Hashtable.
		/// </summary>
		object GetAttribute(string attrName);
		string[] GetAttributeNames();
		object GetCustomerAttribute(string name);
		string[] GetCustomerAttributes();
		bool SetCustomerAttribute(string name, object value);
		int OrderID { get; }
		#endregion
	}
    public interface IShoppingCart2 : IShoppingCart
    {
        int NextMultiPageGroupNumber { get; }
    }

    public interface IShoppingCart3 : IShoppingCart2
    {
        #region Methods

        bool AddItem(IShoppingCartItem item);
        int FindItem(IShoppingCartItem itemToFind);
        IShoppingCartItem GetItemAt(int index);
        bool InsertItemBefore(int existingIndex, IShoppingCartItem newItem);
        bool InsertItemAfter(int existingIndex, IShoppingCartItem newItem);
        bool IsItemInCart(IShoppingCartItem itemToFind);
        IShoppingCartItem RemoveItem(IShoppingCartItem itemToRemove);
        void SortCart(IComparer<IShoppingCartItem> comparer);

        #endregion
    }

    public interface IShoppingCart4 : IShoppingCart3
    {
        IFulfillerDescription FulfillerDesc { get; set; }
    }

    public interface IShoppingCart5 : IShoppingCart4
    {
        string[] ItemStorageKeys { get; }
        string[] ItemResourceTypes { get; }
        /// <summary>
        /// Removes by position and returns nothing, whereas RemoveItem takes the item and returns
        /// an IShoppingCartItem.
        /// </summary>
        void RemoveItemAt(int index);
    }

    /// <summary>
    /// IDiscount2 and IDiscountCumulus take IShoppingCart6 as their cart parameter, so discount
    /// code needs at least this level.
    /// </summary>
    public interface IShoppingCart6 : IShoppingCart5
    {
        int NumberOfDiscounts { get; }
        IDiscountCollection Discounts { get; }
    }

    public interface IShoppingCart7 : IShoppingCart6
    {
        void AddCustomerAddress(IRpAddress address);
        IRpAddress[] GetCustomerAddresses();
        void RemoveCustomerAddress(IRpAddress address);
        void RemoveAllCustomerAddresses();
    }
}
