-- The row of Product with the id @productId.
SELECT * FROM [Product] WHERE [productId] = @productId;
