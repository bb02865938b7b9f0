-- Deletes the row of Logo with the id @logoId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Logo] WHERE [logoId] = @logoId;
