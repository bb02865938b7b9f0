-- Deletes the row of Creative with the id @creativeRowId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Creative] WHERE [creativeRowId] = @creativeRowId;
