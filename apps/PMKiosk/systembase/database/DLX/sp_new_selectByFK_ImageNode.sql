-- The rows of ImageNode that belong to the parent row named by @productId.
SELECT * FROM [ImageNode] WHERE [productId] = @productId;
