-- The row of TextHoleToProductXRef with the id @textHoleToProductXRefId.
SELECT * FROM [TextHoleToProductXRef] WHERE [textHoleToProductXRefId] = @textHoleToProductXRefId;
