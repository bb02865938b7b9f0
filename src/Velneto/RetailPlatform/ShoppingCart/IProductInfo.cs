using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductDefinitions;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;
using ProductInputFlags = Velneto.RetailPlatform.BusinessObjects.ProductInputFlags;

namespace Velneto.RetailPlatform.ShoppingCart
{
	public interface IProductInfo : IShoppingCartItem, IConvertObject
	{
		#region Properties

		string ProductTag				{ get; set; }
		string ProductDestinationTag	{ get; set; }
		int NumberOfCopies				{ get; set; }
		decimal PriceOverride			{ get; set; }
		ModifierCollection Modifiers	{ get; set; }

		void SetAttribute(string attrName, object attrValue);

		int MaxNumberOfInputs			{ get; }
		int ImagesInProduct				{ get; }
		int CurrentNumberOfInputs		{ get; }
		int ImagesCurrentlyInProduct		{ get; }
		IConvertProductInput this[int index]  { get; set; }

		#endregion

		#region Methods

		bool AddInput(IConvertProductInput input);

		void AddImage(IImageDataSupplier image);

		bool RemoveInput(IConvertProductInput input);

		bool RemoveInputNoHoles(IConvertProductInput input);
		void RemoveInputAt(int index);

		void RemoveImage(IImageDataSupplier image);

		bool ProductHasInput(IConvertProductInput targetInput);

		bool ImageAddedToProduct(IImageDataSupplier image);

		#endregion

		#region TextHole support

		int TextHolesInProduct { get; }

		int TextHoleValueCount { get;}

		void SetText(string textHoleName, string textHoleValue);

		string GetText(string textHoleName);

		string[] GetTextHoleNamesAndValues();

		#endregion

		/// <summary>This function indicates whether the input at the given index
		/// should be treated as if the hole isn't there, so that the full
		/// image will appear in the printed product.</summary>
		/// <param name="imageIndex">Index of the input image.</param>
		bool WillPrintFullImage(int imageIndex);

		void ApplyDefaultCrop(int inputImageIndex);

		/// <summary>Gets or sets an array of strings that descibe how the back of a print is to be printed.</summary>
		string[] BackPrintLines { get; set; }

		bool ResolutionOK(int inputImageIndex);

		bool ProductResolutionOK { get;}
	}
	public interface IProductInfo3 : IProductInfo2
	{
		ProductInputFlags GetProductInputFlags(int inputIndex);
		void SetProductInputFlags(int inputIndex, ProductInputFlags flags);
	}

	public interface IProductInfo4 : IProductInfo3
	{
		IProductInfo PrimaryProductInfo { get; set; }
	}
	public interface IProductInfo5 : IProductInfo4
	{
		void SetSpecFileName(string fName, bool bIsExternalFileRef);
		string FulfilledProductTag   { get; set; }
	}
	public interface IProductInfo6 : IProductInfo5
	{
		int MultiPageGroupNumber { get; set; }
	}

	public interface IProductInfo7 : IProductInfo6
	{
		ProductInfo.ProductDefinition Definition { get;}
		
		int ProductFamily { get; }
	}
    public interface IProductInfo8 : IProductInfo7
    {
        /// <summary>
        /// Gets the product BO, if the product is a product BO product.
        /// </summary>
        IBusinessObj ProductBO
        {
            get;
        }
    }
    public interface IProductInfo9 : IProductInfo8
    {
        /// <summary>
        /// Gets a preview image of this product with the specified hole filled with the
        /// first input, with the specified max size.
        /// </summary>
        /// <param name="inputHoleIndex">Hole index to fill.</param>
        /// <param name="maxSize">The maximum width or height.</param>
        /// <returns>Preview image.</returns>
        System.Drawing.Image GetPreviewImageWithHole(int inputHoleIndex, int maxSize);
    }
	public interface IProductInfo10 : IProductInfo9
	{
		ProductType ProductType { get; set; }
		string Name { get; set; }
		string UPC { get; set; }

		decimal UnitPrice { get; set; }
		decimal TotalPrice { get; set; }
	}
	
	public interface IProductInfo11 : IProductInfo10
	{
		void SetFinishingInstruction(string localizedName, string localizedValue);
		void GetFinishingInstruction(out string[] localizedNames, out string[] localizedValues);
	}
	
	public interface IProductInfo12 : IProductInfo11
	{
		string OrderLineID { get; set; }
		string ExternalProductName { get; set; }
	}
	
	public interface IProductInfo13 : IProductInfo12
	{
		bool OmitFromInvoice { get; set; }
	}
	
	public interface IProductInfo14 : IProductInfo13
	{
		int NumberOfCalendarMonths { get; }
		CalendarDayNamesFormat[] CalendarDayNamesFormatByMonth { get; }
		CalendarMonthCollection CalendarMonths { get; }
	}
	
	public interface IProductInfo15 : IProductInfo14
	{
	}

	public interface IProductInfo16 : IProductInfo15, IHaveMetadataOnImageItems
	{
		CreativeContentCollection CreativeContentItems { get; }
	}

    public interface IProductInfo17 : IProductInfo16, IHaveMetadataOnImageItems
    {
        EIAOrderLineProdAttributeCollection EIAOrderLineProdAttributes
        {
            get;
        }
    }
    public interface IProductInfo18 : IProductInfo17, IHaveMetadataOnImageItems
    {
        /// <summary>
        /// Clears external file references from the product.
        /// </summary>
        void ClearExternalFileRefs();
        /// <summary>
        /// Removes the given external file references from the product;
        /// if the given collection is missing any external file references
        /// that the product uses, the product will still use those file 
        /// references.
        /// </summary>
        /// <param name="extFileRefs">Collection of file references to remove from the product.</param>
        void RemoveExternalFileRefs(IEnumerable<string> extFileRefs);
        /// <summary>
        /// Adds the given collection of file references to the referencing attributes
        /// of the product.
        /// </summary>
        /// <param name="extFileRefs">Collection of file references to add to the product.</param>
        void AddExternalFileRefs(IEnumerable<string> extFileRefs);
    }
    public interface IProductInfo19 : IProductInfo18, IHaveMetadataOnImageItems
    {
        ProductInfo.IProductDefinition Definition2
        {
            get;
        }
    }
    public interface IProductInfo2 : IProductInfo, IShoppingCartItem, IConvertObject, IPrepareForConversion
	{
		IProductInfo2[] BundleParts        { get; set; }
        int BundleGroupId                  { get; set; }

		IProductInfo2    BundleIBelongTo   { get; }

		bool AddBundleParts(params IProductInfo2[] arrBundleParts);
		bool RemoveBundleParts(params IProductInfo2[] arrBundleParts);
	}
	
	public interface IProductInfo20 : IProductInfo19, IRenderable, IConvertProduct
	{
        int MultiPageGroupNumber { get; set; }

		ROX.EditSet ConvertPostProductEditsToROX(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);
		void LoadPostProductEditsFromROX(ROX.EditSet editSet, ROX.SessionData sessionData);
		void ClearCalendarMonths();
	}
	
	public interface IProductInfo21 : IProductInfo20, IRenderable, IConvertProduct
	{
		string[] InputStorageKeys { get; }
	}
	
	public interface IProductInfo22 : IProductInfo21, IRenderable, IConvertProduct
	{
		bool AddPackageParts(params IShoppingCartItem[] arrPackageParts);
		bool RemovePackageParts(params IShoppingCartItem[] arrPackageParts);
	}

	public interface IProductInfo23 : IProductInfo22, IRenderable, IConvertProduct
	{
		bool IsWrapped { get;}
		/// <summary>Gets the amount of a wrap, in inches.</summary>
		double WrapAmount { get;}
		WrapStyles WrapStyle { get; set; }
	}
	
	public interface IProductInfo24 : IProductInfo23, IRenderable, IConvertProduct
	{
		int NumberOfQRCodes { get;}
		string GetQRCodeText(int index);
		void SetQRCodeText(int index, string text);
	}
	public interface IQRCode
	{
		/// <summary>Gets or sets the index or name (should either be an int, or a string) of the QR Code to access.</summary>
		object IndexOrName { get; set; }
		
		string Text { get; set; }

		ProductDefinitions.ProductDefinitions.IQRCodeInfo QRCodeInfoFmCTS { set; }
		
		/// <summary>Gets the name of the QRCode image (.png file).</summary>
		string QRCodeFileName { get; }
		
		/// <summary>
        /// ONLY used if the filenames for QRCode images are to be made permanent.
        /// Some products would like QRCode images to be in order directory before 
        /// rendering products, so this can be used to make this happen.
        /// </summary>
		int SuggestedOrderIdForPermanentFolder { set; }
	}

}
