-- Every row of PriceableItemToUPCXref.
SELECT * FROM [PriceableItemToUPCXref];
