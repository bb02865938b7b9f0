-- A new row of CustomerAddress from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CustomerAddress] ([customerInfoId], [addressType], [name], [address1], [address2], [address3], [city], [stateProvince], [postalCode], [country], [phone])
VALUES (@customerInfoId, @addressType, @name, @address1, @address2, @address3, @city, @stateProvince, @postalCode, @country, @phone);
SELECT * FROM [CustomerAddress] WHERE [customerAddressId] = last_insert_rowid();
