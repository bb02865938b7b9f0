-- The rows of ProductFeature that belong to the parent row named by @productId.
SELECT * FROM [ProductFeature] WHERE [productId] = @productId;
