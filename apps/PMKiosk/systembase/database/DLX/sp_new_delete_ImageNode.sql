-- Deletes the row of ImageNode with the id @imageNodeId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ImageNode] WHERE [imageNodeId] = @imageNodeId;
