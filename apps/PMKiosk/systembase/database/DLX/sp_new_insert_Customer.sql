-- A new row of Customer from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Customer] ([orderId], [customerId], [salutation], [firstName], [middleInitial], [lastName], [phone1], [email], [address1], [address2], [address3], [city], [stateProvince], [postalCode], [country], [area], [phone2], [notificationFieldName], [languageName])
VALUES (@orderId, @customerId, @salutation, @firstName, @middleInitial, @lastName, @phone1, @email, @address1, @address2, @address3, @city, @stateProvince, @postalCode, @country, @area, @phone2, @notificationFieldName, @languageName);
SELECT * FROM [Customer] WHERE [customerInfoId] = last_insert_rowid();
