using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
	/// <summary>
	/// Basic discount interface, contains Name, Code, and GetCharges
	/// </summary>
	public interface IDiscount
	{
		/// <summary>
		/// returns true if this discount accepts some type of code (promotional, coupon, gift certificate, contract, etc.)
		/// otherwise returns false, this discount doesn't accept codes.
		/// </summary>
		bool AcceptsCode { get;}

		string Code { get; set; }

		/// <summary>
		/// returns true if the give argument "code" is matches the format used by the discount.
		/// </summary>
		bool CodeBelongsToMe(string code);

		/// <summary>
		/// returns a list of charges you would need for this discount.
		/// </summary>
		/// <param name="cart">cart object, to get information about the cart if needed</param>
		/// <returns>eturns a list of charges you would need for this discount.</returns>
		[Obsolete]
		IEnumerable<ICharge2> ComputeCharges(IShoppingCart6 cart);

		[Obsolete]
		IDiscount CreateNew(string name);

		string Description { get;}

		/// <summary>Extracts and returns the value of the info
		/// item with the given name.</summary>
		/// <param name="infoName">Name of an info item.</param>
		string GetInfoKey(string infoName);

		/// <summary>returns true if discount is valid</summary>
		bool IsValid { get;}

		string KeyCode { get; }
		string Name { get; }

		/// <summary>Gets (if there is one) the string that indicates the discount that the implementing 
		/// class gets created for when it is parsed from strings.</summary>
		/// <returns>The string that indicates the discount that the implementing 
		/// class gets created for when it is parsed from strings.</returns>
		string Prefix { get; }

		/// <summary>
		/// returns true if the current discount is valid based on code or other criteria. This is to be called after the code has been entered.
		/// Use the IsValid property, not the Validate call, to check the validity of a discount. This function will be deprecated soon.
		/// </summary>
		bool Validate();
	}

	/// <summary>Interface for discounts that use charges and can be cloned.</summary>
	public interface IDiscount2 : IDiscount
	{
		/// <summary>Implementation method that creates (allocates) and
		/// adds charges to the cart.</summary>
		/// <param name="cart">Cart to be implicitly modified by allocating 
		/// a new charge object and adding it to the cart.</param>
		void AddCharges(IShoppingCart6 cart);

		/// <summary>Creates a copy of the object.</summary>
		IDiscount2 Clone();

		bool CanBeAppliedWithOtherDiscounts { get; }

		string Barcode { get; }
		string BarcodeType { get; }

		/// <summary>Gets a value indicating whether the discount
		/// has had its 'code was overrided by the user' value set to
		/// <see langword="true" />.</summary>
		bool CodeOverrideEntered { get; }

		/// <summary>Gets the XML data of the implementing discount.</summary>
		/// <returns>The XML for the implementing discount.</returns>
		string ConfigData { get; }

		/// <summary>Gets the name of the person or
		/// company that will pay for the discount.</summary>
		string LiableCompany { get; }

		string ChargeName { get; set; }

		/// <summary>Implementation method that deletes the
		/// resources that getting created by calling AddCharges
		/// are using.</summary>
		void RemoveCharges(IShoppingCart6 cart);
	}

	/// <summary>Interface for Cumulus-related discounts. This interface
	/// is semi-private but implemented by GCSDiscounter (private) and Offlineordercls
	/// (GetDiscount, CDDOrder, NewOffLineOrderWithData),
	/// so as to streamline the process
	/// of computing discounts.</summary>
	public interface IDiscountCumulus
	{
		/// <summary>Gets the shipping discount percentage.</summary>
		/// <param name="productIdentifiers">If an array with
		/// once or more elements in it, only
		/// those products are considered when finding the discount
		/// percentage.</param>
		double CumulusShippingDiscountPercentage(IShoppingCart6 cart, params string[] productIdentifiers);
	}
}
