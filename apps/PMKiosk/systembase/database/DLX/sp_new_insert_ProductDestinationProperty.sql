-- A new row of ProductDestinationProperty from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductDestinationProperty] ([ProductIdentifier], [Destination], [PropertyName], [PropertyValue])
VALUES (@ProductIdentifier, @Destination, @PropertyName, @PropertyValue);
SELECT * FROM [ProductDestinationProperty] WHERE [productDestinationPropertyId] = last_insert_rowid();
