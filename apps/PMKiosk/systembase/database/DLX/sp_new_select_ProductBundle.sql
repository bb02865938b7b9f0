-- Every row of ProductBundle.
SELECT * FROM [ProductBundle];
