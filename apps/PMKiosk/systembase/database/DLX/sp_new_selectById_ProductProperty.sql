-- The row of ProductProperty with the id @productPropertyId.
SELECT * FROM [ProductProperty] WHERE [productPropertyId] = @productPropertyId;
