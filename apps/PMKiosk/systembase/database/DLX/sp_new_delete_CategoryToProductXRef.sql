-- Deletes the row of CategoryToProductXRef with the id @categoryToProductXRefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CategoryToProductXRef] WHERE [categoryToProductXRefId] = @categoryToProductXRefId;
