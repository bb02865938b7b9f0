-- The row of Customer with the id @customerInfoId.
SELECT * FROM [Customer] WHERE [customerInfoId] = @customerInfoId;
