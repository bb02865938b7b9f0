-- The row of CategoryItemXRef with the id @categoryItemXRefId.
SELECT * FROM [CategoryItemXRef] WHERE [categoryItemXRefId] = @categoryItemXRefId;
