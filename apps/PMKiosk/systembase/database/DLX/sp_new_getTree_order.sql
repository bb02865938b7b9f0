-- The order @orderId and its whole tree, one result per table in the order the factory maps them (BuildSqlCommandToGetBOTree).
SELECT * FROM [Order] WHERE [orderId] = @orderId;
SELECT * FROM [OrderAttribute] WHERE ([ownerBOName] IN ('Order') AND [ownerId] IN (@orderId)) OR ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [LastLabOrderId] WHERE [orderId] IN (@orderId);
SELECT * FROM [Customer] WHERE [orderId] IN (@orderId);
SELECT * FROM [CustomerAddress] WHERE [customerInfoId] IN (SELECT [customerInfoId] FROM [Customer] WHERE [orderId] IN (@orderId));
SELECT * FROM [Fulfiller] WHERE [orderId] IN (@orderId);
SELECT * FROM [Charge] WHERE ([ownerBOName] IN ('Order') AND [ownerId] IN (@orderId)) OR ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [Modifier] WHERE ([ownerBOName] IN ('Order') AND [ownerId] IN (@orderId)) OR ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [Preference] WHERE [orderId] IN (@orderId);
SELECT * FROM [ImageSource] WHERE [orderId] IN (@orderId);
SELECT * FROM [ImageSource] WHERE 0; -- AudioSource: its rows are in ImageSource
SELECT * FROM [ImageSource] WHERE 0; -- GenericFileSource: its rows are in ImageSource
SELECT * FROM [ImageSource] WHERE 0; -- VideoSource: its rows are in ImageSource
SELECT * FROM [Frame] WHERE [imageSourceId] IN (SELECT [imageSourceId] FROM [ImageSource] WHERE [orderId] IN (@orderId));
SELECT * FROM [ImageRendition] WHERE [frameId] IN (SELECT [frameId] FROM [Frame] WHERE [imageSourceId] IN (SELECT [imageSourceId] FROM [ImageSource] WHERE [orderId] IN (@orderId)));
SELECT * FROM [Image] WHERE [frameId] IN (SELECT [frameId] FROM [Frame] WHERE [imageSourceId] IN (SELECT [imageSourceId] FROM [ImageSource] WHERE [orderId] IN (@orderId)));
SELECT * FROM [EditOpsOnImage] WHERE ([ownerBOName] IN ('Image') AND [ownerId] IN (SELECT [imageId] FROM [Image] WHERE [frameId] IN (SELECT [frameId] FROM [Frame] WHERE [imageSourceId] IN (SELECT [imageSourceId] FROM [ImageSource] WHERE [orderId] IN (@orderId))))) OR ([ownerBOName] IN ('ProductInput', 'ImageNode') AND [ownerId] IN (SELECT [imageNodeId] FROM [ImageNode] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId))));
SELECT * FROM [EditOpsOnImage] WHERE 0; -- already given above
SELECT * FROM [BackPrintLine] WHERE ([ownerBOName] IN ('Image') AND [ownerId] IN (SELECT [imageId] FROM [Image] WHERE [frameId] IN (SELECT [frameId] FROM [Frame] WHERE [imageSourceId] IN (SELECT [imageSourceId] FROM [ImageSource] WHERE [orderId] IN (@orderId))))) OR ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [Product] WHERE [orderId] IN (@orderId);
SELECT * FROM [ProductAddress] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [BackPrintLine] WHERE 0; -- already given above
SELECT * FROM [TextLine] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [Logo] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [Charge] WHERE 0; -- already given above
SELECT * FROM [CreativeContent] WHERE ([ownerBOName] IN ('Order') AND [ownerId] IN (@orderId)) OR ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [Modifier] WHERE 0; -- already given above
SELECT * FROM [ExternalFileRef] WHERE ([OwnerBOName] IN ('Order') AND [OwnerId] IN (@orderId));
SELECT * FROM [FinishingInstructions] WHERE ([ownerBOName] IN ('Order') AND [ownerId] IN (@orderId)) OR ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [ImageNode] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [EditOpsOnImage] WHERE 0; -- already given above
SELECT * FROM [Artifact] WHERE [orderId] IN (@orderId);
SELECT * FROM [ArtifactInput] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [MovieTitle] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [OrderProductUpsell] WHERE [orderId] IN (@orderId);
SELECT * FROM [ProductFeature] WHERE [productId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId));
SELECT * FROM [ProductAttribute] WHERE ([ownerBOName] IN ('Product') AND [ownerId] IN (SELECT [productId] FROM [Product] WHERE [orderId] IN (@orderId)));
SELECT * FROM [ProductAttribute] WHERE 0; -- already given above
SELECT * FROM [ProductAttribute] WHERE 0; -- already given above
