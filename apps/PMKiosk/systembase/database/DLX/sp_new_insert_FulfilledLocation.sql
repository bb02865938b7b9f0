-- A new row of FulfilledLocation from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [FulfilledLocation] ([ProductIdentifier], [Destination], [ServiceLevel], [FulfilledProductIdentifier], [FulfilledDestination], [IsEnabled])
VALUES (@ProductIdentifier, @Destination, @ServiceLevel, @FulfilledProductIdentifier, @FulfilledDestination, COALESCE(@IsEnabled, 1));
SELECT * FROM [FulfilledLocation] WHERE [fulfilledLocationId] = last_insert_rowid();
