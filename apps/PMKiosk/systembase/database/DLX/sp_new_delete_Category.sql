-- Deletes the row of Category with the id @categoryId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Category] WHERE [categoryId] = @categoryId;
