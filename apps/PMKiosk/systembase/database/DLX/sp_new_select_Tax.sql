-- Every row of Tax.
SELECT * FROM [Tax];
