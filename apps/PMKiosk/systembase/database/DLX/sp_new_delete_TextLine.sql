-- Deletes the row of TextLine with the id @textLineId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [TextLine] WHERE [textLineId] = @textLineId;
