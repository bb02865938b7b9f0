-- The row of CategoryGroupXref with the id @categoryGroupXrefId.
SELECT * FROM [CategoryGroupXref] WHERE [categoryGroupXrefId] = @categoryGroupXrefId;
