-- Deletes the row of TextHoleToProductXRef with the id @textHoleToProductXRefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [TextHoleToProductXRef] WHERE [textHoleToProductXRefId] = @textHoleToProductXRefId;
