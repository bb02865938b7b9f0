-- Every row of Creative.
SELECT * FROM [Creative];
