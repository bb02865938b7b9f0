-- The rows of ProductAddress that belong to the parent row named by @productId.
SELECT * FROM [ProductAddress] WHERE [productId] = @productId;
