-- The row of ProductDestinationProperty with the id @productDestinationPropertyId.
SELECT * FROM [ProductDestinationProperty] WHERE [productDestinationPropertyId] = @productDestinationPropertyId;
