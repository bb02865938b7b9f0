-- Every row of BOConfigParam.
SELECT * FROM [BOConfigParam];
