-- Deletes the row of Version with the id @versionId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Version] WHERE [versionId] = @versionId;
