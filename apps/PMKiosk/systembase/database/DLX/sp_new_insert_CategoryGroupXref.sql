-- A new row of CategoryGroupXref from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CategoryGroupXref] ([GroupName], [CategoryName], [SortValue])
VALUES (@GroupName, @CategoryName, @SortValue);
SELECT * FROM [CategoryGroupXref] WHERE [categoryGroupXrefId] = last_insert_rowid();
