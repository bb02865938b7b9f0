-- A new row of CategoryItemXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CategoryItemXRef] ([CategoryName], [ItemName], [SortValue])
VALUES (@CategoryName, @ItemName, @SortValue);
SELECT * FROM [CategoryItemXRef] WHERE [categoryItemXRefId] = last_insert_rowid();
