-- A new row of ProductAddress from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductAddress] ([productId], [name], [address1], [address2], [city], [stateProvince], [postalCode], [country], [phone], [email])
VALUES (@productId, @name, @address1, @address2, @city, @stateProvince, @postalCode, @country, @phone, @email);
SELECT * FROM [ProductAddress] WHERE [productAddressId] = last_insert_rowid();
