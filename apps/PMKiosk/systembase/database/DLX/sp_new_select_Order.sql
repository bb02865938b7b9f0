-- Every row of Order.
SELECT * FROM [Order];
