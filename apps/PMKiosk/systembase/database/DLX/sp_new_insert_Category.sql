-- A new row of Category from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Category] ([CategoryName], [UIName], [SortValue], [IsHidden], [IsEnabled], [IsVelnetoInstalled], [Language], [ParentCategoryName], [contentPath], [title])
VALUES (@CategoryName, @UIName, @SortValue, COALESCE(@IsHidden, 0), COALESCE(@IsEnabled, 1), COALESCE(@IsVelnetoInstalled, 1), @Language, @ParentCategoryName, @contentPath, @title);
SELECT * FROM [Category] WHERE [categoryId] = last_insert_rowid();
