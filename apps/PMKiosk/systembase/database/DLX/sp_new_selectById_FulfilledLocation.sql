-- The row of FulfilledLocation with the id @fulfilledLocationId.
SELECT * FROM [FulfilledLocation] WHERE [fulfilledLocationId] = @fulfilledLocationId;
