-- A new row of ExternalFileRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ExternalFileRef] ([OwnerBOName], [OwnerId], [fullFileName], [fileNameAttribute], [refDeleted], [created])
VALUES (@OwnerBOName, @OwnerId, @fullFileName, @fileNameAttribute, COALESCE(@refDeleted, 0), COALESCE(@created, (datetime('now','localtime'))));
SELECT * FROM [ExternalFileRef] WHERE [externalFileRefId] = last_insert_rowid();
