-- Deletes the row of PriceableItemToUPCXref with the id @priceableItemToUPCXrefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [PriceableItemToUPCXref] WHERE [priceableItemToUPCXrefId] = @priceableItemToUPCXrefId;
