-- A new row of EditOpsOnImage from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [EditOpsOnImage] ([ownerBOName], [ownerId], [sequenceNumber], [operation], [parameters], [edittype])
VALUES (@ownerBOName, @ownerId, @sequenceNumber, @operation, @parameters, @edittype);
SELECT * FROM [EditOpsOnImage] WHERE [editOpsOnImageId] = last_insert_rowid();
