-- A new row of SharedDevice from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [SharedDevice] ([Name], [Type], [Destination], [IsLocal])
VALUES (@Name, @Type, @Destination, COALESCE(@IsLocal, 1));
SELECT * FROM [SharedDevice] WHERE [sharedDeviceId] = last_insert_rowid();
