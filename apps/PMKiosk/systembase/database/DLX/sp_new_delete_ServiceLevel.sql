-- Deletes the row of ServiceLevel with the id @serviceLevelId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ServiceLevel] WHERE [serviceLevelId] = @serviceLevelId;
