-- The row of CategoryPriceableItemXref with the id @categoryPriceableItemXrefId.
SELECT * FROM [CategoryPriceableItemXref] WHERE [categoryPriceableItemXrefId] = @categoryPriceableItemXrefId;
