-- The row of CustomerAddress with the id @customerAddressId.
SELECT * FROM [CustomerAddress] WHERE [customerAddressId] = @customerAddressId;
