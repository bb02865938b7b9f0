-- Deletes the row of FulfilledLocation with the id @fulfilledLocationId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [FulfilledLocation] WHERE [fulfilledLocationId] = @fulfilledLocationId;
