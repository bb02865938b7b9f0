-- The row of BOConfigParam with the id @paramId.
SELECT * FROM [BOConfigParam] WHERE [paramId] = @paramId;
