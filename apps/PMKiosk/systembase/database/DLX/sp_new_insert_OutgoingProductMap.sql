-- A new row of OutgoingProductMap from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [OutgoingProductMap] ([ProductIdentifier], [Destination], [ExternalProductName])
VALUES (@ProductIdentifier, @Destination, @ExternalProductName);
SELECT * FROM [OutgoingProductMap] WHERE [outgoingProductMapId] = last_insert_rowid();
