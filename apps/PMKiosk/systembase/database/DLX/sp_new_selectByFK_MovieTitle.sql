-- The rows of MovieTitle that belong to the parent row named by @productId.
SELECT * FROM [MovieTitle] WHERE [productId] = @productId;
