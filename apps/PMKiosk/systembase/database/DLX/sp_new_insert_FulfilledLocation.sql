-- A new row of FulfilledLocation from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [FulfilledLocation] ([destination], [serviceLevel], [slotWhereFulfilled])
VALUES (@destination, @serviceLevel, @slotWhereFulfilled);
SELECT * FROM [FulfilledLocation] WHERE [fulfilledLocationId] = last_insert_rowid();
