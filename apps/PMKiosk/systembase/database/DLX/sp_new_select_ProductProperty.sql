-- Every row of ProductProperty.
SELECT * FROM [ProductProperty];
