-- Deletes the row of ProductProperty with the id @productPropertyId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductProperty] WHERE [productPropertyId] = @productPropertyId;
