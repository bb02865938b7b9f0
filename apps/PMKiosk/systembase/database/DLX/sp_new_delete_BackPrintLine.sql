-- Deletes the row of BackPrintLine with the id @backPrintLineId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [BackPrintLine] WHERE [backPrintLineId] = @backPrintLineId;
