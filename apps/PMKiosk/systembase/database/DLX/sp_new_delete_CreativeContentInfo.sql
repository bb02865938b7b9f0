-- Deletes the row of CreativeContentInfo with the id @creativeContentInfoId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CreativeContentInfo] WHERE [creativeContentInfoId] = @creativeContentInfoId;
