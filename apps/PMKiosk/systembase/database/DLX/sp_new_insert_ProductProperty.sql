-- A new row of ProductProperty from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductProperty] ([ProductIdentifier], [Destination], [PropertyName], [PropertyValue])
VALUES (@ProductIdentifier, @Destination, @PropertyName, @PropertyValue);
SELECT * FROM [ProductProperty] WHERE [productPropertyId] = last_insert_rowid();
