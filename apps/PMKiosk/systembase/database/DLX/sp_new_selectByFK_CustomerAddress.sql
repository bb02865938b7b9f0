-- The rows of CustomerAddress that belong to the parent row named by @customerInfoId.
SELECT * FROM [CustomerAddress] WHERE [customerInfoId] = @customerInfoId;
