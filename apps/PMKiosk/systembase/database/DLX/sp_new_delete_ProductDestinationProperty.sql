-- Deletes the row of ProductDestinationProperty with the id @productDestinationPropertyId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductDestinationProperty] WHERE [productDestinationPropertyId] = @productDestinationPropertyId;
