
namespace Velneto.RetailPlatform.DestinationSupport
{
	public enum eDestinationProperty
	{
		MediaType,
		ThermalPrinterType,
		DestinationPriceCategory,
		BehindTheCounter,
		DontCountPrints,
        MaxWidth,
        MaxHeight,
        ShowProgressForm,
        MultiHeadable,
        ProductCodeMapping,
        IsLabManagerDestination,
        SlotWhereFulfilled, 
        isPhotoGiftDest
    };

	public enum eMediaType
	{
		thermal = 0,
		lab,
		CD,
		FixedDisk,
		RemovableDisk,
		DVD,
		inkjet,
		laser,
		gifting,
		Rimage,
		Hub,
	};
    /// <summary>
    /// These are the features that may be configured for a service level as yes or no.  Not all features are in this enumeration, and
    /// these features may be configured for any media type (thermal, gifting, etc.).
    /// </summary>
    public enum eServiceLevelFeatures
	{
		NeedsCustomerInfo,          //No = 0 (false)
		ClearCaption,
		GlossyFinish,
		MatteFinish,
		SatinFinish,
		Backprinting,
        ShowProgress,               //No = 0 (false)
        DontCountPrints
	};

    /// <summary>
    /// The major destination categories (product type) are: thermal, photogifting, lab
    /// These correspond with eMediaType: thermal, gifting, lab
    /// This enum allows us to do fine gradation between sub-categories of each of these.
    /// A6 = 6x8 printers, A4 = 8x10 printers
    /// </summary>
    public enum eThermalPrinterType
    { 
        A6 = 0,
        A4,     //add to end
    }
}
