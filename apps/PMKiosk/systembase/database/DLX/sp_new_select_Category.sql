-- Every row of Category.
SELECT * FROM [Category];
