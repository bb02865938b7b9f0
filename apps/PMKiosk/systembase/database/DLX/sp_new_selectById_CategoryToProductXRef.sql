-- The row of CategoryToProductXRef with the id @categoryToProductXRefId.
SELECT * FROM [CategoryToProductXRef] WHERE [categoryToProductXRefId] = @categoryToProductXRefId;
