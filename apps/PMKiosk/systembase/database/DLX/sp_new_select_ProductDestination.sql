-- Every row of ProductDestination.
SELECT * FROM [ProductDestination];
