-- Deletes the row of Frame with the id @frameId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Frame] WHERE [frameId] = @frameId;
