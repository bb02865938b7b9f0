-- The row of ProductDestination with the id @productDestinationId.
SELECT * FROM [ProductDestination] WHERE [productDestinationId] = @productDestinationId;
