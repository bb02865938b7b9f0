-- Deletes the row of Fulfiller with the id @fulfillerRowId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Fulfiller] WHERE [fulfillerRowId] = @fulfillerRowId;
