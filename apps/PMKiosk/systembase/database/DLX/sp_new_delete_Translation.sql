-- Deletes the row of Translation with the id @translationId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Translation] WHERE [translationId] = @translationId;
