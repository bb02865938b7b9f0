-- A new row of IncomingProductMap from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [IncomingProductMap] ([productIdentifier], [serviceLevel], [mediaSurface], [destination], [externalProductName], [quantity])
VALUES (@productIdentifier, @serviceLevel, @mediaSurface, @destination, @externalProductName, @quantity);
SELECT * FROM [IncomingProductMap] WHERE [incomingProductMapId] = last_insert_rowid();
