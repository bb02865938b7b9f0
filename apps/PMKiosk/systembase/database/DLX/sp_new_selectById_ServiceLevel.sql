-- The row of ServiceLevel with the id @serviceLevelId.
SELECT * FROM [ServiceLevel] WHERE [serviceLevelId] = @serviceLevelId;
