-- Deletes the row of CustomerAddress with the id @customerAddressId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [CustomerAddress] WHERE [customerAddressId] = @customerAddressId;
