-- A new row of OrderAttribute from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [OrderAttribute] ([ownerBOName], [ownerId], [attributeName], [attributeValue])
VALUES (@ownerBOName, @ownerId, @attributeName, @attributeValue);
SELECT * FROM [OrderAttribute] WHERE [orderAttributeId] = last_insert_rowid();
