-- Deletes the row of ProductAttribute with the id @productAttributeId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductAttribute] WHERE [productAttributeId] = @productAttributeId;
