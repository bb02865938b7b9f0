-- The row of Fulfiller with the id @fulfillerRowId.
SELECT * FROM [Fulfiller] WHERE [fulfillerRowId] = @fulfillerRowId;
