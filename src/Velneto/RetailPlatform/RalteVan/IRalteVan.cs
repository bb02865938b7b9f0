/*
 * Defines how a Zaldano order file is loaded into a product. An IRalteVan converter opens or
 * decrypts the order file, creates an IProduct from it and exposes that product through Product. A
 * loader implementing ILoadFromZaldanoOrder reports the outcome as a ZaldanoOrderLoadStatus.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.RalteVan
{
	/// <summary>
	/// Only twelve distinct values exist, 0 through 11, and every later name is an alias of one of
	/// them. Converting a value back to text may therefore give any of its aliases, and a switch
	/// cannot list two aliases of the same value as separate cases, since they count as duplicate
	/// labels.
	/// </summary>
	public enum ZaldanoOrderLoadStatus
	{
		LoadOK = 0,
		InitRalteVanFailed = 1,
		OpenRalteVanFailed = 2,
		NullDigitalOrderConverter = 3,
		NullOrEmptyOrderFileName = 4,
		DecryptionFailed = 5,
		UnspecifiedProductId = 6,
		UnspecifiedDestination = 7,
		UnspecifiedProductUsage = 8,
		UnrecognizedProductUsage = 9,
		CreateProductFromOrderFailed = 10,
		LoadFailed = 11,

		// the spellings the photo book's order loading (266 PhotoBook.LoadFromZaldanoOrder, 107 PhotoBookProductInstance) uses
		Success = LoadOK,
		NoError = LoadOK,
		/// <summary>
		/// ExceptionOccured, DirtyVertical and GENERAL_IMAGE_ERROR all equal LoadFailed, so a
		/// caller cannot tell these outcomes apart by value.
		/// </summary>
		ExceptionOccured = LoadFailed,
		BadProductID = UnspecifiedProductId,
		BadDestination = UnspecifiedDestination,
		CantGetProductUsage = UnspecifiedProductUsage,
		WrongProductUsage = UnrecognizedProductUsage,
		/// <summary>
		/// NeedToDecryptOrder compares equal to NullOrEmptyOrderFileName and
		/// NULL_ZALDANO_FILENAME_ARGUMENT despite its different wording.
		/// </summary>
		NeedToDecryptOrder = NullOrEmptyOrderFileName,
		DecryptFailed = DecryptionFailed,
		BadCreateProduct = CreateProductFromOrderFailed,
		DirtyVertical = LoadFailed,
		// the spellings of the greeting card's order loading (242 GreetingCard.LoadFromZaldanoOrder)
		SUCCESS = LoadOK,
		MISSING_ZALDANO_ORDER = NullDigitalOrderConverter,
		BAD_PRODUCT_ID = UnspecifiedProductId,
		MISSING_ZALDANO_DESTINATION = UnspecifiedDestination,
		BAD_PRODUCT_USAGE = UnspecifiedProductUsage,
		INVALID_PRODUCT_USE = UnrecognizedProductUsage,
		NULL_ZALDANO_FILENAME_ARGUMENT = NullOrEmptyOrderFileName,
		FAILED_ZALDANO_FILE_DECRYPTION = DecryptionFailed,
		FAILED_TO_CREATE_PRODUCT = CreateProductFromOrderFailed,
		GENERAL_IMAGE_ERROR = LoadFailed
	}

	public interface IRalteVan
	{
		string ChannelId { get; }
		string CreatorId { get; }
		string Destination{get;}
		string DestinationOverride { set; get; }
		string GetFileVersion { get; }
		int GetNumberOfPages { get; }
		string GetProductUsage (string strProductID);
		string GetThumbnailPath { get; }
		InputMedia MediaObj { get; }
		string OnRampEnhanceMode { get; set; }
		RalteVan.ProductOrientation Orientation { get; }
		IProduct Product { get; }
		string ProductID { get; }
		long OpenZaldanoFile (string pathname);
		long DecryptZaldanoFile (string pathname);
		bool CreateProductFromOrder ();
	}

	public interface ILoadFromZaldanoOrder
	{
		/// <summary>
		/// A result equal to LoadOK, also spelled Success, NoError or SUCCESS, means the load
		/// worked; any other value is one of the failure codes above.
		/// </summary>
		ZaldanoOrderLoadStatus LoadFromZaldanoOrder (
				IRalteVan orderConverter, 
				string orderFile, bool bNeedToDecrypt);
	}

	public interface IProduct
	{
		string ZaldanoFolder { get; }
		int Quantity { get; set; }
		int NumberOfPagesInOrder { get; set; }
		int NumberOfPagesFound { get; }
		string ProductID { get; set; }
		string Destination { get; set; }
		RalteVan.ProductOrientation Orientation { get; set; }
		Dictionary<string, object> ProductAttributes { get; set; }
		Dictionary<string, string> ProductModifiers { get; set; }
		string[] ImageList { get; }
		bool Init(string strFolder);
		bool AddToShoppingCart(IShoppingCart cart, InputMedia mediaObj, string strOnRampEnhanceMode);
		List<ProductPage> ProductPages { get; }
		string CreateCTSFile(string productTag, IRenderable renderable);
	}
}
