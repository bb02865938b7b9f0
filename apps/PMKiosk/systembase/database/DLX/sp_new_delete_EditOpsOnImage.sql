-- Deletes the row of EditOpsOnImage with the id @editOpsOnImageId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [EditOpsOnImage] WHERE [editOpsOnImageId] = @editOpsOnImageId;
