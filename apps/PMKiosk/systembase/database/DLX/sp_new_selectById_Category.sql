-- The row of Category with the id @categoryId.
SELECT * FROM [Category] WHERE [categoryId] = @categoryId;
