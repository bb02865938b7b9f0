-- Deletes the row of Taxable with the id @taxableId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Taxable] WHERE [taxableId] = @taxableId;
