-- Every row of Price.
SELECT * FROM [Price];
