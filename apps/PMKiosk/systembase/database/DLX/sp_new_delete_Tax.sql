-- Deletes the row of Tax with the id @taxId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Tax] WHERE [taxId] = @taxId;
