-- Deletes the row of CategoryPriceableItemXref with the id @categoryPriceableItemXrefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CategoryPriceableItemXref] WHERE [categoryPriceableItemXrefId] = @categoryPriceableItemXrefId;
