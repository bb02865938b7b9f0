-- The row of ProductAttribute with the id @productAttributeId.
SELECT * FROM [ProductAttribute] WHERE [productAttributeId] = @productAttributeId;
