-- The rows of TextLine that belong to the parent row named by @productId.
SELECT * FROM [TextLine] WHERE [productId] = @productId;
