-- Deletes the row of ProductAddress with the id @productAddressId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductAddress] WHERE [productAddressId] = @productAddressId;
