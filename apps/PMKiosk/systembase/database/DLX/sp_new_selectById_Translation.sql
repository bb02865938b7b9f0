-- The row of Translation with the id @translationId.
SELECT * FROM [Translation] WHERE [translationId] = @translationId;
