namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// This class holds keys for values that require interfaces to be changed to pass them. Instead of
    /// doing this, we use the State object.
    /// </summary>
    public class StateKeys
    {
		// Preview.
        public const string strDigitalImageProcessingType = "strDigitalImageProcessingType";
        public const string arylstImageSources = "arylstImageSources";
        public const string CaptureDeviceUsed = "Thisisthecapturedevicethatwasused";
        public const string asycpyCopyClass = "asycpyCopyClass";
        public const string objBoOrder = "objBoOrder";
        public const string objDigitalCaptureOrderBO = "objDigitalCaptureOrderBO";
        public const string scOrderEntryShoppingCart = "scOrderEntryShoppingCart";
        public const string bOrderSettingsSaved = "bOrderSettingsSaved";
        public const string bOrderSavedData = "bOrderSavedData";
        public const string boOrderPrefix = "boOrder_";
        public const string boCartPrefix = "boCart_";
        public const string boPrintFullImage = "PrintFullImageRequested";

		// Archive preview
        public const string objArchiveCaptureOrderBO = "objArchiveCaptureOrderBO";
        public const string bArchiveCDPresent = "ThisOrderHasAnArchiveCDInIt";
        public const string bArchiveCDOnlyOrder = "ThisOrderONLYHasAnArchiveCDInIt";
        public const string alArchiveCDAllSources = "ArrayListOfAllSourcesForArchiveCD";
        public const string bShowPreviewComposition = "ShowPreviewCompositionForm";

		// Project File preview
        public const string alProjectFileSources = "ArrayListOfProjectFileSources";

		// View order details.
        public const string iOrderDetailsOrderID = "iOrderDetailsOrderID";
        public const string completeOrderDetails = "completeOrderDetails";
        public const string scOrderDetailsShoppingCart = "scOrderDetailsShoppingCart";

		// For the Makeover feature.
        public const string MakeoverProductHastable = "Makeover_product_list";
        public const string MakeoverPreviewProduct = "Makeover_preview_product";
        public const string DontModifyPreviewHastable = "Dont_modify_preview_hastable";

		// Preview, Archive, and Project Files
        public const string productEditsToCrop = "productEditsToCrop";
        public const string strFilename = "strFilename";
        public const string strProductInfo = "strProductInfo";
        public const string strOrderNumber = "strOrderNumber";
        public const string PreviewCartForMoreSizes = "PreviewCartForMoreSizes";
        public const string productEditAccepted = "PreviewProductEditAccepted";
        public const string strProductID = "PreviewProductID";

		// For passing an order number to the editor form
        public const string iOrderToEdit = "orderToEdit";
    }
}
