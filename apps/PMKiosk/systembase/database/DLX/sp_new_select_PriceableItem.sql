-- Every row of PriceableItem.
SELECT * FROM [PriceableItem];
