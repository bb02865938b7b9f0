-- A new row of CategoryToProductXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue], [Destination], [NavigationPath])
VALUES (@CategoryName, @ProductIdentifier, @SortValue, @Destination, @NavigationPath);
SELECT * FROM [CategoryToProductXRef] WHERE [categoryToProductXRefId] = last_insert_rowid();
