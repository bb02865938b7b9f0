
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
        isPhotoGiftDest,
        DestAvailable,      // whether the destination can take orders now (the DVD dispenser sets it)
        PAPER_SIZE,         // the paper size a destination prints on ("A4"; 208 FormSetupGreetingCardsController's duplex criteria)
        PRINTER_TYPE,       // the printer type of a destination ("thermal"; same)
        CountingEnabled,    // the device counts its prints (210 ControllerDeviceBehaviorCount)
        AllowsMultiheadSharingMode, // the device may be shared by the heads (210 ControllerSharing)
        PRINTCOUNTEXCLUDE,  // the destination's prints are not counted (211 FormPrintReleaseSetupXL)
        MaxPrintWidth,      // the destination's largest print (095 MultiHeadCfgImportExport saves/loads it by these names)
        MaxPrintHeight,
        IndependentUse,     // the destination prints on its own, apart from the kiosk's orders (011 PreviewCommonControllerHelper, behind-the-counter thermal)
        UseThermal,         // a behind-the-counter destination that prints on thermal (012 PrintScanningAppController)
        IsBTCAPEX,          // a behind-the-counter destination that is an APEX (012 CustomCoverPhotoBookAppController)
        AsyncDestinationPropertySupport, // the destination takes orders that print later, behind the counter (054 Paper/ProductSelectionDataProvider)
        hasMultiPanelProducts, // the destination makes multi-panel products (054 PanelProductSelectionDataProvider)
        MediaTypeKeys,      // the media types a product's destination must print on (054 PanelProductSelectionDataProvider)
        SUPPORTS_MULTIAPEX, // a behind-the-counter destination that offers several APEX service levels (173 AdditionalAppOptionsHelper's product searches)
        NoUnbreakablebatchOnSheet, // the destination prints several copies of a picture apart, not as one batch on a sheet (011 ControllerImportedOrderReview's product search)
        DsPlNeedsDedicatedPrinter, // a product search for the kiosk's own thermal printer (051 FormKiosk3UpMyGreetingSelectionController)
        ThermalPrinter3x2 // a behind-the-counter thermal destination of the mounted panel upsell (224 PrintsAndEnlargementsExController)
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
		// media types whose names the settings classes keep as their media type (044 LabSettings, MinPrintsLimits_Verification, CardNumber)
		Photo,
		Label,
		CIS_EXPORT,
		none,       // no media type yet (208 FormSetupPrintProductsController)
		ePoster,    // wide-format posters (208 FormWideFormatPrintProductsController)
		MEDIA_TYPE_ANY,	// no media type filter: every enabled destination (012 ApplicationControllerBase)
		// media types of the later product lines that the product support manager (112) sorts products by
		Lab,
		DigitalPrintOrder,
		InkJetCDDVD,
		ThermalAndLaser,
		LaserCDDVD,
		RC,             // resin-coated prints of the hub's thermal setup (218 FormSetupHubThermalPrintProductsController)
		NotMedia,       // no media type chosen yet (218 FormSetupThermalPrintProductsController)
		// the media types of the DPS destinations, by product factory (158 ProductInfoHelper.GetProductDestination)
		PrintMedia,
		SmartMedia,
		ExportMedia,
		CDMedia,
		DVDMedia,
		// destinations that have no options in the user settings (095 Settings skips them)
		MEDIA_TYPE_AUDIO_VCD,
		MEDIA_TYPE_WEBGATE,
		MEDIA_TYPE_VELNETO_KIOSK_APP,
		MEDIA_TYPE_MEDIA_CARD_COPY,
		MEDIA_TYPE_IMAGE_EXCHANGE,
		// the media types of K2's BTC setup screens (184 FormBtcWideFormatPrintProductsController, FormSetupBtcEnlargementPrintProductsController, SetupDuplexMainBtcButtonController, FormSetupBtcOffsitePrintProductsController)
		PhotoPrintEnlargements,
		Duplexed,
		PhotobookPage,
		RAWPrinter,     // the hub's wide-format printer, printed raw (130 FormHubAndSpokeWideFormatPrintProductsController)
		// greeting cards from the lab and from the thermal printer (051 FormPackagesController's gift card products)
		Greeting,
		ThermalGreeting,
		duplex,     // the local duplex printer's media (130 FormHubAndSpokeDuplexPrintProductsController)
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
        DontCountPrints,
        WhiteBorder,                // the thermal options' print finish checks (218 FormSetupThermalOptionsController)
        CaptionText,
        LustreFinish,               // the thermal and inkjet print finishes the XL finish choice offers (173 DestinationServiceLevelHelper)
        SmoothLuster,
        PrintForRobustness          // the destination prints on the satin (robust) printer (203 SelectThermalPrintFinishController)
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
