-- The row of PriceableItem with the id @priceableItemRowId.
SELECT * FROM [PriceableItem] WHERE [priceableItemRowId] = @priceableItemRowId;
