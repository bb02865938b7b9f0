-- A new row of PriceableItemToUPCXref from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [PriceableItemToUPCXref] ([PriceableItemId], [UPC], [UPCA])
VALUES (@PriceableItemId, @UPC, @UPCA);
SELECT * FROM [PriceableItemToUPCXref] WHERE [priceableItemToUPCXrefId] = last_insert_rowid();
