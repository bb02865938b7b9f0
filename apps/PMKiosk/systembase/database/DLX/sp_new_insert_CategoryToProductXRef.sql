-- A new row of CategoryToProductXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CategoryToProductXRef] ([CategoryName], [ProductIdentifier], [SortValue], [IsVelnetoInstalled], [NavigationPath])
VALUES (@CategoryName, @ProductIdentifier, @SortValue, COALESCE(@IsVelnetoInstalled, 1), @NavigationPath);
SELECT * FROM [CategoryToProductXRef] WHERE [categoryToProductXRefId] = last_insert_rowid();
