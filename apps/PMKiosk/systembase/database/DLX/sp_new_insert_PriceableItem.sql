-- A new row of PriceableItem from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [PriceableItem] ([PriceableItemId], [ItemName], [UPC], [TaxItemIdToApply], [IsEnabled])
VALUES (@PriceableItemId, @ItemName, @UPC, @TaxItemIdToApply, COALESCE(@IsEnabled, 1));
SELECT * FROM [PriceableItem] WHERE [priceableItemRowId] = last_insert_rowid();
