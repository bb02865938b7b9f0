-- The row of ProductAddress with the id @productAddressId.
SELECT * FROM [ProductAddress] WHERE [productAddressId] = @productAddressId;
