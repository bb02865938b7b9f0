-- A new row of ChargeDestination from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ChargeDestination] ([chargeIdentifier], [Destination])
VALUES (@chargeIdentifier, @Destination);
SELECT * FROM [ChargeDestination] WHERE [chargeDestinationId] = last_insert_rowid();
