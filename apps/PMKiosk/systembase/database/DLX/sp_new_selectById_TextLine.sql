-- The row of TextLine with the id @textLineId.
SELECT * FROM [TextLine] WHERE [textLineId] = @textLineId;
