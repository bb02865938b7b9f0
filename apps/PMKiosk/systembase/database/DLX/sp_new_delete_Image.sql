-- Deletes the row of Image with the id @imageId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Image] WHERE [imageId] = @imageId;
