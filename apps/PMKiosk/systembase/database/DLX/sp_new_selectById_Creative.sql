-- The row of Creative with the id @creativeRowId.
SELECT * FROM [Creative] WHERE [creativeRowId] = @creativeRowId;
