-- Deletes the row of CategoryGroupXref with the id @categoryGroupXrefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CategoryGroupXref] WHERE [categoryGroupXrefId] = @categoryGroupXrefId;
