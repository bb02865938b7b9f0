-- Deletes the row of ProductInfo with the id @RecordID (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductInfo] WHERE [RecordID] = @RecordID;
