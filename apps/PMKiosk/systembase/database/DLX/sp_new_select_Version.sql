-- Every row of Version.
SELECT * FROM [Version];
