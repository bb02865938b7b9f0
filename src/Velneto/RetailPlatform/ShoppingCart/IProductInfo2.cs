using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using Velneto.RetailPlatform.ProductDefinitions;

namespace Velneto.RetailPlatform.ShoppingCart
{
	public interface IShoppingCartItem : IConvertObject, IPrepareForConversion
	{
		#region Properties
		
		bool OmitFromInvoice { get; }

		/// <summary>
		/// Top-most (Owner) product
		/// </summary>
		IShoppingCartItem ShoppingCartItemBundleIBelongTo { get; }
		int BundleGroupId  { get; }

		IShoppingCartItem[] ShoppingCartItemBundleParts { get; }

		/// <summary>
		/// All bundle parts (IProductInfo2s / IShoppingCartItems)
		/// if you want a full 'products only' tree, you must traverse through children collections
		/// </summary>
		IShoppingCartItem[] ContainedShoppingCartItems { get; }
		
		string Name { get; }

		#region Pricing Items
		
		void AdjustYellableFlags(int everyNthProductPerYell, List<IShoppingCartItem> allItems);

		void FindProducts(string productIdentifier, string destinationTag, ref ArrayList matchingProducts);

		List<string> GetProductDestinationTags();
		
		bool IsABundle { get; }
		int MultiPageGroupNumber { get; set; }
		int NumberOfCopies  { get; set; }
		string ProductTag           { get; }

		bool HasModifier(string modifier);
		void AddModifier(string modifier);
		void RemoveModifier(string modifier);
		void RemoveAllModifiers();
		string ModifierStartingWith(string prefix);
		string ProductDestinationTag   { get; set; }

		string CreativeIdentifier      { get; set; }
		string[] GetAttributeNames();

		object GetAttribute(string attrName);
		void SetAttribute(string attrName, object attrValue);
		
		decimal UnitPrice     { get; }
		decimal TotalPrice    { get; }
		string  UPC           { get; }

		int NumberOfCharges   { get; }
		ChargeCollection Charges { get; }

		// modifiers
		ModifierCollection Modifiers        { get; }

		decimal PriceOverride        { get; }
		string FulfilledProductTag   { get; }
		string KindOfProduct { get; }

        bool IsAPackage { get; }

		// IsAPackage should return True if this item is a Package, a
		// group of items where each item can have a different destination

		// If this IShoppingCartItem is part of a Package: returns back-pointer to the part's package ownder
		IShoppingCartItem ShoppingCartItemPackageIBelongTo { get; }
		int PackageGroupId { get; }

		// IsAPackage should return True if there is a collection of IProductInfos or
		// IShoppingCartItems to iterate over below...
		IShoppingCartItem[] ShoppingCartItemPackageParts { get; }
		#endregion

		#endregion
	} 

	public interface IShoppingCartItemInternal
	{
		void SetShoppingCartItemPackageIBelongTo(IShoppingCartItem package);
	}
	
	public interface IShoppingCartItem2 : IShoppingCartItem, IConvertObject, IPrepareForConversion
	{
		bool AddCharge(Charge newCharge);
		bool RemoveCharge(Charge chargeToRemove);
	}

    public interface IShoppingCartItemPart
    {
        System.Nullable<bool> Yellable { get; set; }

        void AdjustYellableFlags(int productsPerYell, List<IShoppingCartItem> allItems);
        IShoppingCartItem[] ContainedShoppingCartItems { get; }
        void FindProducts(string productIdentifier, string destinationTag, ref ArrayList matchingProducts);

        string ProductDestinationTag { get; set; }
        List<string> GetProductDestinationTags();
        int MultiPageGroupNumber { set; }
        int NumberOfCopies { set; }

        void SetAttribute(string attrName, object attrValue);

        IProductInfo2[] Parts { get; } 
    }
}
