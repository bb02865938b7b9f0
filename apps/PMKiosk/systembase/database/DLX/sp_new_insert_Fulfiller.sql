-- A new row of Fulfiller from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Fulfiller] ([orderId], [fulfillerId], [name], [retailerId], [brandingString], [applicationName], [applicationVersion], [phone], [address1], [address2], [city], [stateProvince], [postalCode], [country], [language], [fulfillerOrderId])
VALUES (@orderId, @fulfillerId, @name, @retailerId, @brandingString, @applicationName, @applicationVersion, @phone, @address1, @address2, @city, @stateProvince, @postalCode, @country, @language, @fulfillerOrderId);
SELECT * FROM [Fulfiller] WHERE [fulfillerRowId] = last_insert_rowid();
