-- The row of BackPrintLine with the id @backPrintLineId.
SELECT * FROM [BackPrintLine] WHERE [backPrintLineId] = @backPrintLineId;
