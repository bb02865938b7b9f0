-- Deletes the row of Product with the id @productId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Product] WHERE [productId] = @productId;
