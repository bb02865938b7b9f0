-- The row of PriceableItemToUPCXref with the id @priceableItemToUPCXrefId.
SELECT * FROM [PriceableItemToUPCXref] WHERE [priceableItemToUPCXrefId] = @priceableItemToUPCXrefId;
