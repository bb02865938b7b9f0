-- Every row of ServiceLevel.
SELECT * FROM [ServiceLevel];
