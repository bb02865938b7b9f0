-- Every row of ProductDestinationProperty.
SELECT * FROM [ProductDestinationProperty];
