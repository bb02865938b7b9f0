-- Deletes the row of PriceableItem with the id @priceableItemRowId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [PriceableItem] WHERE [priceableItemRowId] = @priceableItemRowId;
