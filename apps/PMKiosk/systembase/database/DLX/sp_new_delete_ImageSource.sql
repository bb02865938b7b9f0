-- Deletes the row of ImageSource with the id @imageSourceId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ImageSource] WHERE [imageSourceId] = @imageSourceId;
