-- The rows of Logo that belong to the parent row named by @productId.
SELECT * FROM [Logo] WHERE [productId] = @productId;
