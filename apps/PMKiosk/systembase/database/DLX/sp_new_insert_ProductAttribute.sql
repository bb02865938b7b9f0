-- A new row of ProductAttribute from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductAttribute] ([ownerBOName], [ownerId], [AttributeName], [AttributeValue])
VALUES (@ownerBOName, @ownerId, @AttributeName, @AttributeValue);
SELECT * FROM [ProductAttribute] WHERE [productAttributeId] = last_insert_rowid();
