-- A new row of SharedDevice from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [SharedDevice] ([Name], [Type], [Destination], [IsLocal], [DeviceOrDestination], [IsShared])
VALUES (@Name, @Type, @Destination, COALESCE(@IsLocal, 1), @DeviceOrDestination, COALESCE(@IsShared, 0));
SELECT * FROM [SharedDevice] WHERE [sharedDeviceId] = last_insert_rowid();
