-- Deletes the row of CategoryItemXRef with the id @categoryItemXRefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CategoryItemXRef] WHERE [categoryItemXRefId] = @categoryItemXRefId;
