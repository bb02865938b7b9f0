-- Deletes the row of CreativeContent with the id @creativeContentId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CreativeContent] WHERE [creativeContentId] = @creativeContentId;
