-- Every row of CategoryPriceableItemXref.
SELECT * FROM [CategoryPriceableItemXref];
