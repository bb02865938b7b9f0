/*
 * Read-only and read-write contracts for priced items that carry quantity bands, and for a
 * collection that groups those items into fees, products and charges. Each group can be counted,
 * fetched by position, or searched by item id. Band details are read per item through
 * IReadBandPrice. They are written either through an item's AddBandData or through the
 * collection's id-keyed setters.
 */
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Pricing
{
	public interface IReadBandPrice
	{
		decimal BandPriceInMoolah { get;}

		decimal BandPriceInUnits { get;}

		int MinQty { get;}

		decimal SolePriceInMoolah { get;}

		decimal SolePriceInUnits { get;}

		string UPCOverride { get;}
	}

	/// <summary>
	/// Extending the read interface lets any writable band be passed wherever only read access is
	/// expected.
	/// </summary>
	public interface IReadWriteBandPrice : IReadBandPrice
	{
		void SetBandData(int mMin, int nDecimalPlaces, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah, string sUPCOverride, int bitMask);
	}

	public interface IReadPriceableItemInfo
	{
		string CategoryName { get;}

		string Type { get; }

		string PriceableItemId { get;}

		string UIName { get; }

		/// <summary>
		/// The property type is a List, so even callers holding only the read interface receive a
		/// mutable list type.
		/// </summary>
		List<IReadBandPrice> Prices { get;}

		int SortValue { get; }

		string UPC { get;}
	}

	public interface IReadWritePriceableItemInfo : IReadPriceableItemInfo
	{ 
		/// <summary>
		/// This redeclares the inherited getter-only UIName with a setter, so only callers typed to
		/// this interface can assign the name.
		/// </summary>
		string UIName { get; set; }

		void AddBandData ( Velneto.RetailPlatform.Pricing.IReadWriteBandPrice bandPrice );

		void DeleteBandData ();
	}

	public interface IReadPriceableItemInfoColl
	{
		int GetNumberOfBandsForItem(string sPriceableItemId);

		IReadBandPrice GetDataForQty(string sPriceableItemId, int quantity);

		IReadBandPrice GetBandData(string sPriceableItemId, int nIndex);

		string GetUPC(string sPriceableItemId);

		string GetPriceableItemName(string sPriceableItemId);

		int NumFees { get; }

		IReadPriceableItemInfo GetFee(int nIndex);

		int GetFeeIndex(string sPriceableItemId);

		int NumProds { get;}

		IReadPriceableItemInfo GetProd(int nIndex);

		int GetProdIndex(string sPriceableItemId);

		int NumCharges { get;}

		IReadPriceableItemInfo GetCharge(int nIndex);

		int GetChargeIndex(string sPriceableItemId);
	}

	public interface IReadWritePriceableItemInfoColl : IReadPriceableItemInfoColl
	{
		/// <summary>
		/// A band index picks which of the item's bands receives the values; AddBandData takes no
		/// index.
		/// </summary>
		void SetBandData(string sPriceableItemId, int bandIndex, int mMin, int nDecimalPlaces, decimal bandPriceInUnits, decimal solePriceInUnits,
							   decimal bandPriceInMoolah, decimal solePriceInMoolah, string sUPCOverride, int bitMask);

		void AddBandData(string sPriceableItemId, int nMin, int nDecimalPlaces, decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah,
						 string sUPCOverride, int bitMask);

		void DeleteBandData(string sPriceableItemId);
	}
}
