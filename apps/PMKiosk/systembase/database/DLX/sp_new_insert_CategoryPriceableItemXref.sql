-- A new row of CategoryPriceableItemXref from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CategoryPriceableItemXref] ([CategoryName], [PriceableItemId], [SortValue])
VALUES (@CategoryName, @PriceableItemId, @SortValue);
SELECT * FROM [CategoryPriceableItemXref] WHERE [categoryPriceableItemXrefId] = last_insert_rowid();
