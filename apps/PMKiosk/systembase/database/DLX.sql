-- The DLX database of the SQL Server stand-in (stubs/System.Data.SqlClient.cs): SQLite. DLX.db is made from this file
-- (sqlite3 DLX.db < DLX.sql); the stored procedures are the files DLX/NAME.sql.
PRAGMA page_size=1024;

CREATE TABLE [BOConfigParam] (
  [paramId] integer PRIMARY KEY AUTOINCREMENT,
  [paramName] nvarchar(255) COLLATE NOCASE,
  [paramValue] ntext COLLATE NOCASE
);
CREATE TABLE [SlotSettings] (
  [slotSettingsId] integer PRIMARY KEY AUTOINCREMENT,
  [Slot] int,
  [GroupCode] nvarchar(255) COLLATE NOCASE,
  [DataSource] nvarchar(255) COLLATE NOCASE,
  [ConnectString] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Version] (
  [versionId] integer PRIMARY KEY AUTOINCREMENT,
  [object] nvarchar(255) COLLATE NOCASE,
  [version] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ExternalFileRef] (
  [externalFileRefId] integer PRIMARY KEY AUTOINCREMENT,
  [OwnerBOName] nvarchar(255) COLLATE NOCASE,
  [OwnerId] int,
  [fullFileName] nvarchar(255) COLLATE NOCASE,
  [fileNameAttribute] nvarchar(255) COLLATE NOCASE,
  [refDeleted] bit DEFAULT 0,
  [created] datetime DEFAULT (datetime('now','localtime'))
);
CREATE TABLE [Order] (
  [orderId] integer PRIMARY KEY AUTOINCREMENT,
  [status] int DEFAULT 0,
  [Flags] int DEFAULT 0,
  [orderNumber] nvarchar(255) COLLATE NOCASE,
  [created] datetime DEFAULT (datetime('now','localtime')),
  [originatingClient] nvarchar(255) COLLATE NOCASE,
  [customerId] nvarchar(255) COLLATE NOCASE,
  [PaymentMethod] nvarchar(255) COLLATE NOCASE,
  [ExternalOrderNumber] nvarchar(255) COLLATE NOCASE,
  [PickUpStatus] int,
  [priorityLevel] int,
  [originalOrderId] int,
  [total] money,
  [subtotal] money,
  [orderCurrency] nvarchar(255) COLLATE NOCASE,
  [labId] nvarchar(255) COLLATE NOCASE,
  [labOrderId] nvarchar(255) COLLATE NOCASE,
  [madeOver] bit,
  [time1] datetime,
  [time2] datetime,
  [revenue] money,
  [completionStatus] int,
  [sequenceNumber] int,
  [previewRequired] bit,
  [Net2Retail] bit,
  [completionTime] datetime,
  [sessionEndTime] datetime,
  [PickedUpTime] datetime,
  [purgedFromWIP] bit,
  [resourcesRemoved] bit
);
CREATE TABLE [OrderAttribute] (
  [orderAttributeId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [attributeName] nvarchar(255) COLLATE NOCASE,
  [attributeValue] ntext COLLATE NOCASE
);
CREATE TABLE [LastLabOrderId] (
  [lastLabOrderIdId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [labOrderId] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Customer] (
  [customerInfoId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [customerId] nvarchar(255) COLLATE NOCASE,
  [salutation] nvarchar(255) COLLATE NOCASE,
  [firstName] nvarchar(255) COLLATE NOCASE,
  [middleInitial] nvarchar(255) COLLATE NOCASE,
  [lastName] nvarchar(255) COLLATE NOCASE,
  [phone1] nvarchar(255) COLLATE NOCASE,
  [email] nvarchar(255) COLLATE NOCASE,
  [address1] nvarchar(255) COLLATE NOCASE,
  [address2] nvarchar(255) COLLATE NOCASE,
  [address3] nvarchar(255) COLLATE NOCASE,
  [city] nvarchar(255) COLLATE NOCASE,
  [stateProvince] nvarchar(255) COLLATE NOCASE,
  [postalCode] nvarchar(255) COLLATE NOCASE,
  [country] nvarchar(255) COLLATE NOCASE,
  [area] nvarchar(255) COLLATE NOCASE,
  [phone2] nvarchar(255) COLLATE NOCASE,
  [notificationFieldName] nvarchar(255) COLLATE NOCASE,
  [languageName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [CustomerAddress] (
  [customerAddressId] integer PRIMARY KEY AUTOINCREMENT,
  [customerInfoId] int REFERENCES [Customer]([customerInfoId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [addressType] int,
  [name] nvarchar(255) COLLATE NOCASE,
  [address1] nvarchar(255) COLLATE NOCASE,
  [address2] nvarchar(255) COLLATE NOCASE,
  [address3] nvarchar(255) COLLATE NOCASE,
  [city] nvarchar(255) COLLATE NOCASE,
  [stateProvince] nvarchar(255) COLLATE NOCASE,
  [postalCode] nvarchar(255) COLLATE NOCASE,
  [country] nvarchar(255) COLLATE NOCASE,
  [phone] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Fulfiller] (
  [fulfillerRowId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [fulfillerId] nvarchar(255) COLLATE NOCASE,
  [name] nvarchar(255) COLLATE NOCASE,
  [retailerId] nvarchar(255) COLLATE NOCASE,
  [brandingString] nvarchar(255) COLLATE NOCASE,
  [applicationName] nvarchar(255) COLLATE NOCASE,
  [applicationVersion] nvarchar(255) COLLATE NOCASE,
  [phone] nvarchar(255) COLLATE NOCASE,
  [address1] nvarchar(255) COLLATE NOCASE,
  [address2] nvarchar(255) COLLATE NOCASE,
  [city] nvarchar(255) COLLATE NOCASE,
  [stateProvince] nvarchar(255) COLLATE NOCASE,
  [postalCode] nvarchar(255) COLLATE NOCASE,
  [country] nvarchar(255) COLLATE NOCASE,
  [language] nvarchar(255) COLLATE NOCASE,
  [fulfillerOrderId] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Charge] (
  [chargeId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [chargeIdentifier] nvarchar(255) COLLATE NOCASE,
  [itemName] nvarchar(255) COLLATE NOCASE,
  [type] nvarchar(255) COLLATE NOCASE,
  [quantity] int,
  [unitPrice] money,
  [totalPrice] money,
  [priceOverride] money,
  [revenue] money,
  [completionStatus] int DEFAULT 0,
  [originalDestination] nvarchar(255) COLLATE NOCASE,
  [fulfilledDestination] nvarchar(255) COLLATE NOCASE,
  [creatorId] nvarchar(255) COLLATE NOCASE,
  [name] nvarchar(255) COLLATE NOCASE,
  [upc] nvarchar(255) COLLATE NOCASE,
  [percentage] money,
  [value] money
);
CREATE TABLE [Modifier] (
  [modifierId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [modifierItemName] nvarchar(255) COLLATE NOCASE,
  [quantity] int,
  [unitPrice] money,
  [totalPrice] money
);
CREATE TABLE [Preference] (
  [preferenceId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [name] nvarchar(255) COLLATE NOCASE,
  [value] ntext COLLATE NOCASE
);
CREATE TABLE [ImageSource] (
  [imageSourceId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [factoryId] nvarchar(255) COLLATE NOCASE,
  [CaptureComplete] bit,
  [inputDevice] nvarchar(255) COLLATE NOCASE,
  [inputFormat] nvarchar(255) COLLATE NOCASE,
  [imagesOnMedia] int,
  [captureTime] datetime,
  [captureDeviceManufacturer] nvarchar(255) COLLATE NOCASE,
  [captureDeviceModel] nvarchar(255) COLLATE NOCASE,
  [inputTypeManufacturer] nvarchar(255) COLLATE NOCASE,
  [inputTypeModel] nvarchar(255) COLLATE NOCASE,
  [originalFileName] nvarchar(255) COLLATE NOCASE,
  [fileName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Frame] (
  [frameId] integer PRIMARY KEY AUTOINCREMENT,
  [imageSourceId] int REFERENCES [ImageSource]([imageSourceId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [factoryId] nvarchar(255) COLLATE NOCASE,
  [originalFile] nvarchar(255) COLLATE NOCASE,
  [associatedFile] nvarchar(255) COLLATE NOCASE,
  [originalFileName] nvarchar(255) COLLATE NOCASE,
  [fileName] nvarchar(255) COLLATE NOCASE,
  [sequenceNumber] int
);
CREATE TABLE [ImageRendition] (
  [imageRenditionId] integer PRIMARY KEY AUTOINCREMENT,
  [frameId] int REFERENCES [Frame]([frameId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [imageChain] ntext COLLATE NOCASE,
  [fileName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Image] (
  [imageId] integer PRIMARY KEY AUTOINCREMENT,
  [frameId] int REFERENCES [Frame]([frameId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [imageFile] nvarchar(255) COLLATE NOCASE,
  [associatedFile] nvarchar(255) COLLATE NOCASE,
  [embeddedProfileFile] nvarchar(255) COLLATE NOCASE,
  [thumbnailFile] nvarchar(255) COLLATE NOCASE,
  [wipColorSpace] int,
  [InputType] nvarchar(255) COLLATE NOCASE,
  [ColorSpaceName] nvarchar(255) COLLATE NOCASE,
  [ImageSourceTag] nvarchar(255) COLLATE NOCASE,
  [OnRampEnhanceMode] nvarchar(255) COLLATE NOCASE,
  [width] float,
  [height] float,
  [CCRotation] int,
  [Roi] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [EditOpsOnImage] (
  [editOpsOnImageId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [sequenceNumber] int,
  [operation] nvarchar(255) COLLATE NOCASE,
  [parameters] ntext COLLATE NOCASE,
  [edittype] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [BackPrintLine] (
  [backPrintLineId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [Line] int,
  [text] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Product] (
  [productId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [factoryId] nvarchar(255) COLLATE NOCASE,
  [productIdentifier] nvarchar(255) COLLATE NOCASE,
  [quantity] int DEFAULT 1,
  [numberOfCopies] int DEFAULT 1,
  [destination] nvarchar(255) COLLATE NOCASE,
  [serviceLevel] nvarchar(255) COLLATE NOCASE,
  [mediaSurface] nvarchar(255) COLLATE NOCASE,
  [numberFulfilled] int DEFAULT 0,
  [fulfilledProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [fulfilledDestination] nvarchar(255) COLLATE NOCASE,
  [orderedProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [originalDestination] nvarchar(255) COLLATE NOCASE,
  [completionStatus] int DEFAULT 0,
  [yellable] bit DEFAULT 1,
  [slotWhereFulfilled] int,
  [dateFulfilled] datetime,
  [systemOrdered] bit DEFAULT 0,
  [omitFromInvoice] bit DEFAULT 0,
  [relatedId] int,
  [relatedPackageId] int,
  [bundleGroupId] int,
  [unitPrice] money,
  [totalPrice] money,
  [priceOverride] money,
  [revenue] money,
  [isVirtual] bit DEFAULT 0,
  [labOrderId] nvarchar(255) COLLATE NOCASE,
  [printer] nvarchar(255) COLLATE NOCASE,
  [logicalOutputDevice] nvarchar(255) COLLATE NOCASE,
  [format] nvarchar(255) COLLATE NOCASE,
  [aspectRatio] nvarchar(255) COLLATE NOCASE,
  [referenceIdentifier] nvarchar(255) COLLATE NOCASE,
  [shipToHome] bit,
  [titleName] nvarchar(255) COLLATE NOCASE,
  [movieThemeName] nvarchar(255) COLLATE NOCASE,
  [enablePanAndZoom] bit,
  [productInputFlags] int,
  [type] int,
  [name] nvarchar(255) COLLATE NOCASE,
  [upc] nvarchar(255) COLLATE NOCASE,
  [orderLineId] nvarchar(255) COLLATE NOCASE,
  [externalProductName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ProductAddress] (
  [productAddressId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [name] nvarchar(255) COLLATE NOCASE,
  [address1] nvarchar(255) COLLATE NOCASE,
  [address2] nvarchar(255) COLLATE NOCASE,
  [city] nvarchar(255) COLLATE NOCASE,
  [stateProvince] nvarchar(255) COLLATE NOCASE,
  [postalCode] nvarchar(255) COLLATE NOCASE,
  [country] nvarchar(255) COLLATE NOCASE,
  [phone] nvarchar(255) COLLATE NOCASE,
  [email] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [TextLine] (
  [textLineId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [Line] int,
  [text] ntext COLLATE NOCASE,
  [textHoleName] nvarchar(255) COLLATE NOCASE,
  [font] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Logo] (
  [logoId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [logoName] nvarchar(255) COLLATE NOCASE,
  [fileName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [CreativeContent] (
  [creativeContentId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [contentType] nvarchar(255) COLLATE NOCASE,
  [identifier] nvarchar(255) COLLATE NOCASE,
  [fileName] nvarchar(255) COLLATE NOCASE,
  [value] ntext COLLATE NOCASE
);
CREATE TABLE [FinishingInstructions] (
  [finishingInstructionsId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [localizedName] nvarchar(255) COLLATE NOCASE,
  [localizedValue] ntext COLLATE NOCASE
);
CREATE TABLE [ImageNode] (
  [imageNodeId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [factoryId] nvarchar(255) COLLATE NOCASE,
  [InputBOName] nvarchar(255) COLLATE NOCASE,
  [InputBOId] int,
  [imageRenditionId] int,
  [sequenceNumber] int,
  [quantity] int,
  [imageChain2] ntext COLLATE NOCASE,
  [PostProductImageChain] ntext COLLATE NOCASE
);
CREATE TABLE [Artifact] (
  [artifactId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [factoryId] nvarchar(255) COLLATE NOCASE,
  [type] nvarchar(255) COLLATE NOCASE,
  [fileName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ArtifactInput] (
  [artifactInputId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [factoryId] nvarchar(255) COLLATE NOCASE,
  [InputBOName] nvarchar(255) COLLATE NOCASE,
  [InputBOId] int,
  [fileName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [MovieTitle] (
  [movieTitleId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [titleName] nvarchar(255) COLLATE NOCASE,
  [Line] int,
  [text] ntext COLLATE NOCASE
);
CREATE TABLE [OrderProductUpsell] (
  [orderProductUpsellId] integer PRIMARY KEY AUTOINCREMENT,
  [orderId] int REFERENCES [Order]([orderId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [productIdentifier] nvarchar(255) COLLATE NOCASE,
  [accepted] bit
);
CREATE TABLE [ProductFeature] (
  [productFeatureId] integer PRIMARY KEY AUTOINCREMENT,
  [productId] int REFERENCES [Product]([productId]) ON DELETE CASCADE DEFERRABLE INITIALLY DEFERRED,
  [name] nvarchar(255) COLLATE NOCASE,
  [value] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ProductAttribute] (
  [productAttributeId] integer PRIMARY KEY AUTOINCREMENT,
  [ownerBOName] nvarchar(255) COLLATE NOCASE,
  [ownerId] int,
  [AttributeName] nvarchar(255) COLLATE NOCASE,
  [AttributeValue] ntext COLLATE NOCASE
);
CREATE TABLE [ProductInfo] (
  [RecordID] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [SpecFileName] nvarchar(255) COLLATE NOCASE,
  [IsEnabled] bit DEFAULT 1,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [IsVelnetoInstalled] bit DEFAULT 1,
  [ProductUsage] nvarchar(255) COLLATE NOCASE,
  [ProductFamily] int,
  [IsVirtual] bit DEFAULT 0,
  [BOFactoryID] nvarchar(255) COLLATE NOCASE,
  [ExternalProductName] nvarchar(255) COLLATE NOCASE,
  [VirtualProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [PageWidth] float,
  [PageHeight] float,
  [MultiPageGroupNumber] int,
  [SortValue] int,
  [IsHidden] bit DEFAULT 0,
  [Language] nvarchar(255) COLLATE NOCASE,
  [IsBTCEnabled] bit DEFAULT 0,
  [MainHoleWidth] float,
  [MainHoleHeight] float,
  [ImageHoleCount] int,
  [TextHoleCount] int,
  [LogoHoleCount] int,
  [ConsumerTextHoleCount] int,
  [ImageCount] int,
  [Resolution] int,
  [ExportFileFormat] nvarchar(255) COLLATE NOCASE,
  [AspectRatio] nvarchar(255) COLLATE NOCASE,
  [Format] nvarchar(255) COLLATE NOCASE,
  [MaxPrintWidth] float,
  [MaxPrintHeight] float,
  [RoyaltyIdentifier] nvarchar(255) COLLATE NOCASE,
  [TaxItemIdToApply] nvarchar(255) COLLATE NOCASE,
  [UsageUIName] nvarchar(255) COLLATE NOCASE,
  [Type] nvarchar(255) COLLATE NOCASE,
  [Flags] int
);
CREATE TABLE [ProductDestination] (
  [productDestinationId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductId] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [IsEnabled] bit DEFAULT 1,
  [ServiceLevel] nvarchar(255) COLLATE NOCASE,
  [MediaSurface] nvarchar(255) COLLATE NOCASE,
  [SortValue] int,
  [Tier] nvarchar(255) COLLATE NOCASE,
  [IsBTCEnabled] bit DEFAULT 0,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [CreativePriceGroup] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ProductDestinationProperty] (
  [productDestinationPropertyId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [PropertyName] nvarchar(255) COLLATE NOCASE,
  [PropertyValue] ntext COLLATE NOCASE
);
CREATE TABLE [ProductProperty] (
  [productPropertyId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [PropertyName] nvarchar(255) COLLATE NOCASE,
  [PropertyValue] ntext COLLATE NOCASE
);
CREATE TABLE [CategoryToProductXRef] (
  [categoryToProductXRefId] integer PRIMARY KEY AUTOINCREMENT,
  [CategoryName] nvarchar(255) COLLATE NOCASE,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [SortValue] int,
  [IsVelnetoInstalled] bit DEFAULT 1,
  [NavigationPath] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Category] (
  [categoryId] integer PRIMARY KEY AUTOINCREMENT,
  [CategoryName] nvarchar(255) COLLATE NOCASE,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [SortValue] int,
  [IsHidden] bit DEFAULT 0,
  [IsEnabled] bit DEFAULT 1,
  [IsVelnetoInstalled] bit DEFAULT 1,
  [Language] nvarchar(255) COLLATE NOCASE,
  [ParentCategoryName] nvarchar(255) COLLATE NOCASE,
  [contentPath] nvarchar(255) COLLATE NOCASE,
  [title] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ServiceLevel] (
  [serviceLevelId] integer PRIMARY KEY AUTOINCREMENT,
  [ServiceLevel] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [SortValue] int,
  [IsEnabled] bit DEFAULT 1,
  [NeedsCustomerInfo] bit DEFAULT 0,
  [ShowProgressForm] bit DEFAULT 0
);
CREATE TABLE [ProductBundle] (
  [productBundleId] integer PRIMARY KEY AUTOINCREMENT,
  [BundleName] nvarchar(255) COLLATE NOCASE,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [Quantity] int,
  [BundleGroupId] int,
  [latest] bit DEFAULT 1
);
CREATE TABLE [PriceableItem] (
  [priceableItemRowId] integer PRIMARY KEY AUTOINCREMENT,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [ItemName] nvarchar(255) COLLATE NOCASE,
  [UPC] nvarchar(255) COLLATE NOCASE,
  [TaxItemIdToApply] nvarchar(255) COLLATE NOCASE,
  [IsEnabled] bit DEFAULT 1,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [Type] nvarchar(255) COLLATE NOCASE,
  [categoryname] nvarchar(255) COLLATE NOCASE,
  [SortValue] int
);
CREATE TABLE [Price] (
  [priceId] integer PRIMARY KEY AUTOINCREMENT,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [MinQty] int,
  [SolePriceInUnits] money,
  [SolePriceInMoolah] money,
  [BandPriceInUnits] money,
  [BandPriceInMoolah] money,
  [Tier] nvarchar(255) COLLATE NOCASE,
  [UPCOverride] nvarchar(255) COLLATE NOCASE,
  [isVelnetoInstalled] bit DEFAULT 1
);
CREATE TABLE [CategoryGroupXref] (
  [categoryGroupXrefId] integer PRIMARY KEY AUTOINCREMENT,
  [GroupName] nvarchar(255) COLLATE NOCASE,
  [CategoryName] nvarchar(255) COLLATE NOCASE,
  [SortValue] int
);
CREATE TABLE [CategoryPriceableItemXref] (
  [categoryPriceableItemXrefId] integer PRIMARY KEY AUTOINCREMENT,
  [CategoryName] nvarchar(255) COLLATE NOCASE,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [SortValue] int
);
CREATE TABLE [CategoryItemXRef] (
  [categoryItemXRefId] integer PRIMARY KEY AUTOINCREMENT,
  [CategoryName] nvarchar(255) COLLATE NOCASE,
  [ItemName] nvarchar(255) COLLATE NOCASE,
  [SortValue] int
);
CREATE TABLE [FulfilledLocation] (
  [fulfilledLocationId] integer PRIMARY KEY AUTOINCREMENT,
  [destination] nvarchar(255) COLLATE NOCASE,
  [serviceLevel] int,
  [slotWhereFulfilled] int
);
CREATE TABLE [IncomingProductMap] (
  [incomingProductMapId] integer PRIMARY KEY AUTOINCREMENT,
  [productIdentifier] nvarchar(255) COLLATE NOCASE,
  [serviceLevel] nvarchar(255) COLLATE NOCASE,
  [mediaSurface] nvarchar(255) COLLATE NOCASE,
  [destination] nvarchar(255) COLLATE NOCASE,
  [externalProductName] nvarchar(255) COLLATE NOCASE,
  [quantity] int
);
CREATE TABLE [OutgoingProductMap] (
  [outgoingProductMapId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [ExternalProductName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [VirtualToRepresentedProductXRef] (
  [virtualToRepresentedProductXRefId] integer PRIMARY KEY AUTOINCREMENT,
  [VirtualProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [RepresentedProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [IsVelnetoInstalled] bit DEFAULT 1
);
-- Creative (CreativeCollection): the creative products as the borders' code reads them (078 CDBorder, 085 BorderModule,
-- 112 ProductSupportMgr): each product that a virtual product represents, its ProductInfo row with the virtual product
-- and the category it is in (CategoryToProductXRef, whose SortValue orders it there), as the border install writes them.
CREATE VIEW [Creative] AS SELECT p.[RecordID], p.[ProductIdentifier], p.[UIName], p.[SpecFileName], p.[ProductUsage],
  p.[ProductFamily], v.[VirtualProductIdentifier], p.[PageWidth], p.[PageHeight], p.[IsHidden], p.[Language],
  p.[ImageHoleCount], p.[UsageUIName], c.[CategoryName], c.[SortValue]
FROM [ProductInfo] p
JOIN [VirtualToRepresentedProductXRef] v ON v.[RepresentedProductIdentifier] = p.[ProductIdentifier]
JOIN [CategoryToProductXRef] c ON c.[ProductIdentifier] = p.[ProductIdentifier];
-- VirtualCreative (VirtualCreativeCollection): the virtual products as the border install writes them (078 CDBorder),
-- each its ProductInfo row with the border CD it came from (its VirtualCreativeProperties' BorderCDName).
CREATE VIEW [VirtualCreative] AS SELECT p.[RecordID] AS [virtualCreativeId], p.[ProductIdentifier] AS [VirtualProductIdentifier],
  p.[UIName], p.[SpecFileName], p.[IsEnabled], p.[SortValue], (SELECT MAX(v.[BorderCDName]) FROM [VirtualCreativeProperties] v
  WHERE v.[VirtualProductIdentifier] = p.[ProductIdentifier]) AS [BorderCDName]
FROM [ProductInfo] p WHERE p.[IsVirtual] = 1;
CREATE TABLE [VirtualCreativeProperties] (
  [virtualCreativePropertiesId] integer PRIMARY KEY AUTOINCREMENT,
  [VirtualProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [BorderCDName] nvarchar(255) COLLATE NOCASE,
  [Name] nvarchar(255) COLLATE NOCASE,
  [Value] ntext COLLATE NOCASE
);
CREATE TABLE [BookCover] (
  [bookCoverId] integer PRIMARY KEY AUTOINCREMENT,
  [BookCoverIdentifier] nvarchar(255) COLLATE NOCASE,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [UINameKey] nvarchar(255) COLLATE NOCASE,
  [UIGlyphKey] nvarchar(255) COLLATE NOCASE,
  [IsEnabled] bit DEFAULT 1
);
CREATE TABLE [BookCoverAttributes] (
  [bookCoverAttributesId] integer PRIMARY KEY AUTOINCREMENT,
  [BookCoverIdentifier] nvarchar(255) COLLATE NOCASE,
  [Name] nvarchar(255) COLLATE NOCASE,
  [Value] ntext COLLATE NOCASE
);
CREATE TABLE [ProductBookCoverXRef] (
  [productBookCoverXRefId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [BookCoverIdentifier] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [CreativeContentInfo] (
  [creativeContentInfoId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [Identifier] nvarchar(255) COLLATE NOCASE,
  [Type] nvarchar(255) COLLATE NOCASE,
  [FileName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [LicensedAudio] (
  [licensedAudioId] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(255) COLLATE NOCASE,
  [CategoryName] nvarchar(255) COLLATE NOCASE,
  [title] nvarchar(255) COLLATE NOCASE,
  [contentPath] nvarchar(255) COLLATE NOCASE,
  [vendorId] nvarchar(255) COLLATE NOCASE,
  [sortValue] int,
  [IsEnabled] bit DEFAULT 1
);
CREATE TABLE [TextHoleToProductXRef] (
  [textHoleToProductXRefId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [TextHoleName] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [AnnotationHoleDefinition] (
  [annotationHoleDefinitionId] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE,
  [Name] nvarchar(255) COLLATE NOCASE,
  [IsEnabled] bit DEFAULT 1
);
CREATE TABLE [PriceableItemToUPCXref] (
  [priceableItemToUPCXrefId] integer PRIMARY KEY AUTOINCREMENT,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [UPC] nvarchar(255) COLLATE NOCASE,
  [UPCA] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [SharedDevice] (
  [sharedDeviceId] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(255) COLLATE NOCASE,
  [Type] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [IsLocal] bit DEFAULT 1,
  [DeviceOrDestination] nvarchar(255) COLLATE NOCASE,
  [IsShared] bit DEFAULT 0
);
CREATE TABLE [Tax] (
  [taxId] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(255) COLLATE NOCASE,
  [TaxItemIdToApply] nvarchar(255) COLLATE NOCASE,
  [rate] money,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [UIName] nvarchar(255) COLLATE NOCASE,
  [RoundingRule] int,
  [SortValue] int
);
CREATE TABLE [Taxable] (
  [taxableId] integer PRIMARY KEY AUTOINCREMENT,
  [ItemName] nvarchar(255) COLLATE NOCASE,
  [TaxItemIdToApply] nvarchar(255) COLLATE NOCASE,
  [ItemIdToBeTaxed] nvarchar(255) COLLATE NOCASE,
  [ItemIdType] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ChargeDestination] (
  [chargeDestinationId] integer PRIMARY KEY AUTOINCREMENT,
  [chargeIdentifier] nvarchar(255) COLLATE NOCASE,
  [Destination] nvarchar(255) COLLATE NOCASE,
  [Tier] nvarchar(255) COLLATE NOCASE,
  [PriceableItemId] nvarchar(255) COLLATE NOCASE,
  [SortValue] int
);
CREATE TABLE [ChargeInfo] (
  [chargeInfoId] integer PRIMARY KEY AUTOINCREMENT,
  [chargeIdentifier] nvarchar(255) COLLATE NOCASE,
  [ItemName] nvarchar(255) COLLATE NOCASE,
  [CategoryName] nvarchar(255) COLLATE NOCASE
);
-- The translations of the content's texts (the DLX model's Translations too: a language is its number).
CREATE TABLE [Translation] (
  [translationId] integer PRIMARY KEY AUTOINCREMENT,
  [LookupKey] nvarchar(255) COLLATE NOCASE,
  [languageCode] int,
  [Text] ntext COLLATE NOCASE,
  [IsVelnetoInstalled] bit NOT NULL DEFAULT 1
);
-- The object store (ObjectServices.ObjectStore): one row a stored object, serialized.
CREATE TABLE [ObjectStore] (
  [id] nvarchar(255) COLLATE NOCASE PRIMARY KEY,
  [storageName] nvarchar(255) COLLATE NOCASE,
  [data] varbinary,
  [modified] datetime
);
-- The content tables of the DLX model (018 DLXEntities, DLXModel.ssdl): the content (designs, borders, clip art...) the
-- content service finds, its classifications (ContentGrouping: GROUP0-9 -> Group), products, designs, languages, retail
-- sites, search starters and multi-panel layouts. A foreign key column is NAVIGATIONId; ids are ints.
CREATE TABLE [ContentInfo] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [Identifier] nvarchar(255) COLLATE NOCASE NOT NULL,
  [Class] nvarchar(255) COLLATE NOCASE NOT NULL,
  [Popularity] int NOT NULL,
  [Usage] nvarchar(255) COLLATE NOCASE,
  [AspectRatio] nvarchar(255) COLLATE NOCASE,
  [ContentDate] datetime,
  [BearsRoyalty] bit NOT NULL,
  [Width] float,
  [Height] float,
  [StorageLocation] nvarchar(255) COLLATE NOCASE,
  [ContentInfoDesignId] int REFERENCES [ContentInfo]([Id]),
  [TrampData] ntext COLLATE NOCASE,
  [IsEnabled] bit NOT NULL,
  [RemovedAt] datetime,
  [UpdatedAt] datetime,
  [VendorId] int REFERENCES [Vendor]([Id]),
  [DesignerId] int REFERENCES [Designer]([Id])
);
CREATE TABLE [ContentGrouping] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [ContentInfoId] int REFERENCES [ContentInfo]([Id]),
  [Group0Id] int REFERENCES [Group]([Id]),
  [Group1Id] int REFERENCES [Group]([Id]),
  [Group2Id] int REFERENCES [Group]([Id]),
  [Group3Id] int REFERENCES [Group]([Id]),
  [Group4Id] int REFERENCES [Group]([Id]),
  [Group5Id] int REFERENCES [Group]([Id]),
  [Group6Id] int REFERENCES [Group]([Id]),
  [Group7Id] int REFERENCES [Group]([Id]),
  [Group8Id] int REFERENCES [Group]([Id]),
  [Group9Id] int REFERENCES [Group]([Id])
);
CREATE TABLE [Group] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [CreatedAt] datetime NOT NULL,
  [Active] bit NOT NULL,
  [IsRemoved] bit NOT NULL,
  [Identifier] nvarchar(255) COLLATE NOCASE NOT NULL,
  [Popularity] int NOT NULL,
  [RollOffDayOfYear] int
);
CREATE TABLE [Vendor] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [Designer] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ContentInfoLanguage] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [LanguageCode] int NOT NULL,
  [ContentInfoId] int REFERENCES [ContentInfo]([Id])
);
CREATE TABLE [ContentSetItem] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [ItemIdentifier] nvarchar(255) COLLATE NOCASE,
  [SortOrder] int,
  [ContentInfoId] int REFERENCES [ContentInfo]([Id])
);
CREATE TABLE [RetailSite] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [Identifier] nvarchar(255) COLLATE NOCASE NOT NULL,
  [Name] nvarchar(255) COLLATE NOCASE
);
CREATE TABLE [ContentInfoRetailSiteXRef] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [ContentInfoId] int REFERENCES [ContentInfo]([Id]),
  [RetailSiteId] int REFERENCES [RetailSite]([Id])
);
CREATE TABLE [RetailSiteSubmitterIdXRef] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [SubmitterId] nvarchar(255) COLLATE NOCASE NOT NULL,
  [RetailSiteId] int REFERENCES [RetailSite]([Id])
);
CREATE TABLE [DesignToContentXRef] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [DesignIdentifier] nvarchar(255) COLLATE NOCASE NOT NULL,
  [DesignType] int NOT NULL,
  [ContentInfoId] int REFERENCES [ContentInfo]([Id])
);
CREATE TABLE [ContentToProductXRef] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [ProductIdentifier] nvarchar(255) COLLATE NOCASE NOT NULL,
  [ContentInfoId] int REFERENCES [ContentInfo]([Id])
);
CREATE TABLE [ContentCategory] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [CategoryName] nvarchar(255) COLLATE NOCASE NOT NULL
);
CREATE TABLE [ContentCategorySubmitterIdXRef] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [SubmitterId] nvarchar(255) COLLATE NOCASE NOT NULL,
  [IsEnabled] bit,
  [SortOrder] int,
  [ContentCategoryId] int REFERENCES [ContentCategory]([Id])
);
CREATE TABLE [ContentSearchStarter] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [Name] nvarchar(255) COLLATE NOCASE NOT NULL,
  [Filters] ntext COLLATE NOCASE,
  [GlyphURL] nvarchar(255) COLLATE NOCASE,
  [IsEnabled] bit NOT NULL,
  [ShortDescTextFile] nvarchar(255) COLLATE NOCASE,
  [LongDescTextFile] nvarchar(255) COLLATE NOCASE,
  [RollOnDayOfYear] int,
  [RollOffDayOfYear] int
);
CREATE TABLE [ContentSearchStarterCountry] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [CountryCode] nvarchar(255) COLLATE NOCASE NOT NULL,
  [ContentSearchStarterId] int REFERENCES [ContentSearchStarter]([Id])
);
CREATE TABLE [ContentCategorySearchStarterXRef] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [IsEnabled] bit NOT NULL,
  [IsEnabledAfterRollOff] bit,
  [SortOrder] int NOT NULL,
  [ContentCategoryId] int REFERENCES [ContentCategory]([Id]),
  [ContentSearchStarterId] int REFERENCES [ContentSearchStarter]([Id])
);
CREATE TABLE [ContentCategorySearchStarterSchedule] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [ContentCategoryId] int NOT NULL,
  [ContentSearchStarterId] int NOT NULL,
  [ActivationDayOfYear] int NOT NULL,
  [DeactivationDayOfYear] int NOT NULL,
  [SlotNumber] int NOT NULL
);
CREATE TABLE [MultiPanelLayout] (
  [Id] integer PRIMARY KEY AUTOINCREMENT,
  [MultiPanelProductIdentifier] nvarchar(255) COLLATE NOCASE NOT NULL,
  [PanelPrintWidth] float NOT NULL,
  [PanelPrintHeight] float NOT NULL,
  [PanelXOffset] float NOT NULL,
  [PanelYOffset] float NOT NULL,
  [TrimAmount] float NOT NULL
);

CREATE TRIGGER [Order_deleteOwned] AFTER DELETE ON [Order] BEGIN
  DELETE FROM [OrderAttribute] WHERE [ownerId] = OLD.[orderId] AND [ownerBOName] IN ('Order');
  DELETE FROM [Charge] WHERE [ownerId] = OLD.[orderId] AND [ownerBOName] IN ('Order');
  DELETE FROM [Modifier] WHERE [ownerId] = OLD.[orderId] AND [ownerBOName] IN ('Order');
  DELETE FROM [CreativeContent] WHERE [ownerId] = OLD.[orderId] AND [ownerBOName] IN ('Order');
  UPDATE [ExternalFileRef] SET [refDeleted] = 1 WHERE [OwnerId] = OLD.[orderId] AND [OwnerBOName] IN ('Order');
  DELETE FROM [FinishingInstructions] WHERE [ownerId] = OLD.[orderId] AND [ownerBOName] IN ('Order');
END;
CREATE TRIGGER [Product_deleteOwned] AFTER DELETE ON [Product] BEGIN
  DELETE FROM [OrderAttribute] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
  DELETE FROM [Charge] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
  DELETE FROM [Modifier] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
  DELETE FROM [BackPrintLine] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
  DELETE FROM [CreativeContent] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
  DELETE FROM [FinishingInstructions] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
  DELETE FROM [ProductAttribute] WHERE [ownerId] = OLD.[productId] AND [ownerBOName] IN ('Product');
END;
CREATE TRIGGER [Image_deleteOwned] AFTER DELETE ON [Image] BEGIN
  DELETE FROM [EditOpsOnImage] WHERE [ownerId] = OLD.[imageId] AND [ownerBOName] IN ('Image');
  DELETE FROM [BackPrintLine] WHERE [ownerId] = OLD.[imageId] AND [ownerBOName] IN ('Image');
END;
CREATE TRIGGER [Charge_deleteOwned] AFTER DELETE ON [Charge] BEGIN
  DELETE FROM [Modifier] WHERE [ownerId] = OLD.[chargeId] AND [ownerBOName] IN ('Charge');
END;
CREATE TRIGGER [ImageNode_deleteOwned] AFTER DELETE ON [ImageNode] BEGIN
  DELETE FROM [EditOpsOnImage] WHERE [ownerId] = OLD.[imageNodeId] AND [ownerBOName] IN ('ProductInput');
END;

INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('RPBOSchemaFile', '{platform-config}\RPBOSchema.xml');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('ProductBOSchemaFile', '');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('RPBOCloneConfigSchema', '{platform-config}\RPBOCloneConfig.xsd');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('RPBODataMiningConfigSchema', '{platform-config}\RPBODataMiningConfig.xsd');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('SQLCommandChunkSize', '50');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('ParameterizeQueries', 'true');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('LogLevel', 'info');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('NumMultiHeadIdBits', '0');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('PingCount', '0');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('PingTimeout', '1000');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('PingThreadDelay', '120000');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('GetDataRetryCount', '0');
INSERT INTO [BOConfigParam] ([paramName], [paramValue]) VALUES ('GetDataRetryDelayMsec', '100');
INSERT INTO [Version] ([object], [version]) VALUES ('version', '1.0');
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (1, '4x6', '4x6 Print', 'Print', '1', 'Product', 6, 4, 1, 1);
INSERT INTO [ProductProperty] ([ProductIdentifier], [Destination], [PropertyName], [PropertyValue]) VALUES ('4x6', NULL, 'IsServicePrint', 'true');
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('4x6', 'Local', 'Instant', 'Glossy', 1, '4x6Print');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('4x6Print', '4x6 Print', '4x6 Print', '000000000046', 'Product', 'Prints', 1);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('4x6Print', 1, 39, 39, 0, 0);
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue]) VALUES ('ProdCat_Prints', '4x6', 1);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (2, '5x7', '5x7 Print', 'Print', '1', 'Product', 7, 5, 1, 2);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('5x7', 'Local', 'Instant', 'Glossy', 2, '5x7Print');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('5x7Print', '5x7 Print', '5x7 Print', '000000000057', 'Product', 'Prints', 2);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('5x7Print', 1, 199, 199, 0, 0);
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue]) VALUES ('ProdCat_Prints', '5x7', 2);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (3, '8x10', '8x10 Print', 'Print', '1', 'Product', 10, 8, 1, 3);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('8x10', 'Local', 'Instant', 'Glossy', 3, '8x10Print');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('8x10Print', '8x10 Print', '8x10 Print', '000000000810', 'Product', 'Prints', 3);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('8x10Print', 1, 399, 399, 0, 0);
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue]) VALUES ('ProdCat_Prints', '8x10', 3);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (4, '4R', '4R Print', 'Print', '1', 'Product', 6, 4, 1, 4);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (5, '5R', '5R Print', 'Print', '1', 'Product', 7, 5, 1, 5);
-- the station's film drop prints 4R and 5R (4x6 and 5x7 inch) go to the local printer at the 4x6 and 5x7 prints' prices
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('4R', 'Local', 'Instant', 'Glossy', 4, '4x6Print');
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('5R', 'Local', 'Instant', 'Glossy', 5, '5x7Print');
INSERT INTO [Category] ([CategoryName], [UIName], [SortValue]) VALUES ('ProdCat_Prints', 'Prints', 1);
INSERT INTO [ServiceLevel] ([ServiceLevel], [Destination], [UIName], [SortValue]) VALUES ('Instant', 'Local', 'Instant', 1);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [ImageHoleCount], [SortValue]) VALUES (6, 'PictureCD', 'Picture CD', 'CD', 'Discs', 'Product', 999, 6);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [SortValue], [PriceableItemId]) VALUES ('PictureCD', 'LocalCD', 'Instant', 6, 'PictureCD');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('PictureCD', 'Picture CD', 'Picture CD', '000000000100', 'Product', 'Discs', 6);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('PictureCD', 1, 599, 599, 0, 0);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [ImageHoleCount], [SortValue]) VALUES (7, 'PictureCDArchive', 'Picture CD (all pictures)', 'CD', 'Discs', 'Product', 999, 7);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [SortValue], [PriceableItemId]) VALUES ('PictureCDArchive', 'LocalCD', 'Instant', 7, 'PictureCDArchive');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('PictureCDArchive', 'Picture CD (all pictures)', 'Picture CD (all pictures)', '000000000101', 'Product', 'Discs', 7);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('PictureCDArchive', 1, 599, 599, 0, 0);
INSERT INTO [ServiceLevel] ([ServiceLevel], [Destination], [UIName], [SortValue]) VALUES ('Instant', 'LocalCD', 'Instant', 2);
-- the retailer's (store brand) CDs of the RetailerCD item (RetailerCDAppController): all pictures, chosen pictures
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [ImageHoleCount], [SortValue]) VALUES (10, 'RetailerCDArchive', 'Store CD (all pictures)', 'CD', 'Discs', 'Product', 999, 10);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [SortValue], [PriceableItemId]) VALUES ('RetailerCDArchive', 'LocalCD', 'Instant', 10, 'RetailerCDArchive');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('RetailerCDArchive', 'Store CD (all pictures)', 'Store CD (all pictures)', '000000000103', 'Product', 'Discs', 10);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('RetailerCDArchive', 1, 599, 599, 0, 0);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [ImageHoleCount], [SortValue]) VALUES (11, 'RetailerCD', 'Store CD', 'CD', 'Discs', 'Product', 999, 11);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [SortValue], [PriceableItemId]) VALUES ('RetailerCD', 'LocalCD', 'Instant', 11, 'RetailerCD');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('RetailerCD', 'Store CD', 'Store CD', '000000000104', 'Product', 'Discs', 11);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('RetailerCD', 1, 599, 599, 0, 0);
-- the picture DVD of all the input's pictures (the MakeDVD item, MakeDVDAppController; the order summary's DVD upsell)
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [ImageHoleCount], [SortValue]) VALUES (12, 'PictureDVDArchive', 'Picture DVD (all pictures)', 'DVD', 'Discs', 'Product', 999, 12);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [SortValue], [PriceableItemId]) VALUES ('PictureDVDArchive', 'LocalDVD', 'Instant', 12, 'PictureDVDArchive');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('PictureDVDArchive', 'Picture DVD (all pictures)', 'Picture DVD (all pictures)', '000000000105', 'Product', 'Discs', 12);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('PictureDVDArchive', 1, 999, 999, 0, 0);
INSERT INTO [ServiceLevel] ([ServiceLevel], [Destination], [UIName], [SortValue]) VALUES ('Instant', 'LocalDVD', 'Instant', 4);
-- the USB drive of all the input's pictures (MakeUSBAppController's default product ArchiveUSB, destination LocalUSB; the
-- destination's 'enabled' property, off as shipped, offers the main menu's MakeUSB item)
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [ImageHoleCount], [SortValue]) VALUES (9, 'ArchiveUSB', 'USB drive (all pictures)', 'USB', 'Discs', 'Product', 999, 9);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [SortValue], [PriceableItemId]) VALUES ('ArchiveUSB', 'LocalUSB', 'Instant', 9, 'ArchiveUSB');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('ArchiveUSB', 'USB drive (all pictures)', 'USB drive (all pictures)', '000000000102', 'Product', 'Discs', 9);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('ArchiveUSB', 1, 999, 999, 0, 0);
INSERT INTO [ServiceLevel] ([ServiceLevel], [Destination], [UIName], [SortValue]) VALUES ('Instant', 'LocalUSB', 'Instant', 3);
INSERT INTO [ProductDestinationProperty] ([ProductIdentifier], [Destination], [PropertyName], [PropertyValue]) VALUES (NULL, 'LocalUSB', 'enabled', 'False');
-- the DPS order station's picture DVD destination (PictureDVDHelper.PictureDVDArchiveEnabled: ArchiveDVD), enabled; enter
-- order offers its DVD archive only with the product PictureDVDArchive2, which the catalog does not hold
INSERT INTO [ProductDestinationProperty] ([ProductIdentifier], [Destination], [PropertyName], [PropertyValue]) VALUES (NULL, 'ArchiveDVD', 'enabled', 'True');
-- the collage (MIKE's CollageProductInstance, sets/AppObjectsSettings.xml): an 8x10 page of up to 20 pictures
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (13, 'Collage', 'Collage 8x10', 'Collage', 'Collages', 'Product', 10, 8, 20, 13);
INSERT INTO [ProductProperty] ([ProductIdentifier], [Destination], [PropertyName], [PropertyValue]) VALUES ('Collage', NULL, 'MaxNumInputsPerPage', '20');
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('Collage', 'Local', 'Instant', 'Glossy', 13, 'Collage');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('Collage', 'Collage 8x10', 'Collage 8x10', '000000000130', 'Product', 'Collages', 13);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('Collage', 1, 599, 599, 0, 0);
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (8, 'MugWhite', 'White Mug', 'Mug', 'PhotoGifts', 'Product', 8, 3.5, 1, 8);
-- a greeting card (the GreetingCards item, off as shipped; MIKE's GreetingCardProductInstance, sets/AppObjectsSettings.xml):
-- a 5x7 folded photo card, printed on a 10x7 page, in category ProdCat_Greeting_FoldedPhoto
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (21, 'GreetingCard5x7Folded', '5x7 Folded Greeting Card', 'GreetingCard', 'GreetingCards', 'Product', 10, 7, 1, 21);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('GreetingCard5x7Folded', 'Local', 'Instant', 'Glossy', 21, 'GreetingCard5x7Folded');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('GreetingCard5x7Folded', '5x7 Folded Greeting Card', '5x7 Folded Greeting Card', '000000000210', 'Product', 'GreetingCards', 21);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('GreetingCard5x7Folded', 1, 299, 299, 0, 0);
INSERT INTO [Category] ([CategoryName], [UIName], [SortValue]) VALUES ('ProdCat_Greeting_FoldedPhoto', 'Folded Photo Greeting Cards', 21);
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue]) VALUES ('ProdCat_Greeting_FoldedPhoto', 'GreetingCard5x7Folded', 1);
-- an ID photo sheet (the IDPhotos item, off as shipped; IDPhotoAppController's default product, ThermalSettingsValues
-- PrintProductsPhotoIDSizeDefault): six US passport photos of 2x2 inches on a 6x4 print, its layout a CTS file with six
-- picture holes (SpecFileName), in category ProdCat_PhotoId
INSERT INTO [ProductInfo] ([RecordID], [ProductIdentifier], [UIName], [SpecFileName], [ProductUsage], [ProductFamily], [BOFactoryID], [PageWidth], [PageHeight], [ImageHoleCount], [SortValue]) VALUES (22, 'PhotoID 6@2x2', 'US Passport Photos (6 at 2x2)', '{content-root}\PhotoID\PhotoID6at2x2.cts', 'PhotoID', '1', 'Product', 6, 4, 6, 22);
INSERT INTO [ProductDestination] ([ProductId], [Destination], [ServiceLevel], [MediaSurface], [SortValue], [PriceableItemId]) VALUES ('PhotoID 6@2x2', 'Local', 'Instant', 'Glossy', 22, 'PhotoID 6@2x2');
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UIName], [UPC], [Type], [categoryname], [SortValue]) VALUES ('PhotoID 6@2x2', 'US Passport Photos (6 at 2x2)', 'US Passport Photos (6 at 2x2)', '000000000220', 'Product', 'PhotoID', 22);
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah]) VALUES ('PhotoID 6@2x2', 1, 799, 799, 0, 0);
INSERT INTO [Category] ([CategoryName], [UIName], [SortValue]) VALUES ('ProdCat_PhotoId', 'ID Photos', 22);
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue]) VALUES ('ProdCat_PhotoId', 'PhotoID 6@2x2', 1);
-- the greeting card design of the 5x7 folded card (GREET; the content service's content tables; its assets: Assets.xml
-- and the card face's layout, a CTS file with one picture hole, and its glyph, in the StorageLocation folder): class and
-- usage as sets/MyGreetingsPrivate.xml filters the product's designs (CardClass, CardUsage), the card's aspect ratio
-- (the page's long side over its short side), classified as type PhotoCard (GROUP0), category Occasions (GROUP1), theme
-- Birthday (GROUP2), detail Classic (GROUP3), format FoldedCard (GROUP4) and 1 photo (GROUP5), in en_US (7)
INSERT INTO [Group] ([Id], [CreatedAt], [Active], [IsRemoved], [Identifier], [Popularity]) VALUES (100, '2026-01-01 00:00:00', 1, 0, 'Birthday', 0);
INSERT INTO [Group] ([Id], [CreatedAt], [Active], [IsRemoved], [Identifier], [Popularity]) VALUES (101, '2026-01-01 00:00:00', 1, 0, 'Classic', 0);
INSERT INTO [Group] ([Id], [CreatedAt], [Active], [IsRemoved], [Identifier], [Popularity]) VALUES (102, '2026-01-01 00:00:00', 1, 0, 'PhotoCard', 0);
INSERT INTO [Group] ([Id], [CreatedAt], [Active], [IsRemoved], [Identifier], [Popularity]) VALUES (103, '2026-01-01 00:00:00', 1, 0, 'Occasions', 0);
INSERT INTO [Group] ([Id], [CreatedAt], [Active], [IsRemoved], [Identifier], [Popularity]) VALUES (104, '2026-01-01 00:00:00', 1, 0, 'FoldedCard', 0);
INSERT INTO [Group] ([Id], [CreatedAt], [Active], [IsRemoved], [Identifier], [Popularity]) VALUES (105, '2026-01-01 00:00:00', 1, 0, '1', 0);
INSERT INTO [ContentInfo] ([Id], [Identifier], [Class], [Popularity], [Usage], [AspectRatio], [ContentDate], [BearsRoyalty], [Width], [Height], [StorageLocation], [IsEnabled]) VALUES (100, 'GC5x7FoldedBirthday', 'Photo Greeting Card', 0, 'FoldedCard', '1.42857142857143', '2026-01-01 00:00:00', 0, 10, 7, '{content-root}\Photo Greeting Card\GC5x7FoldedBirthday', 1);
INSERT INTO [ContentGrouping] ([ContentInfoId], [Group0Id], [Group1Id], [Group2Id], [Group3Id], [Group4Id], [Group5Id]) VALUES (100, 102, 103, 100, 101, 104, 105);
INSERT INTO [ContentToProductXRef] ([ContentInfoId], [ProductIdentifier]) VALUES (100, 'GreetingCard5x7Folded');
INSERT INTO [ContentInfoLanguage] ([ContentInfoId], [LanguageCode]) VALUES (100, 7);
INSERT INTO [Translation] ([LookupKey], [languageCode], [Text]) VALUES ('GC5x7FoldedBirthday', 7, 'Happy Birthday');
INSERT INTO [Translation] ([LookupKey], [languageCode], [Text]) VALUES ('Birthday', 7, 'Birthday');
INSERT INTO [Translation] ([LookupKey], [languageCode], [Text]) VALUES ('Classic', 7, 'Classic');
