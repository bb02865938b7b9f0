-- Deletes the row of ImageRendition with the id @imageRenditionId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ImageRendition] WHERE [imageRenditionId] = @imageRenditionId;
