-- Deletes the row of BOConfigParam with the id @paramId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [BOConfigParam] WHERE [paramId] = @paramId;
