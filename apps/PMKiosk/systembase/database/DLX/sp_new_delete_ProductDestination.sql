-- Deletes the row of ProductDestination with the id @productDestinationId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductDestination] WHERE [productDestinationId] = @productDestinationId;
