-- A new row of Frame from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Frame] ([imageSourceId], [factoryId], [originalFile], [associatedFile], [originalFileName], [fileName], [sequenceNumber])
VALUES (@imageSourceId, @factoryId, @originalFile, @associatedFile, @originalFileName, @fileName, @sequenceNumber);
SELECT * FROM [Frame] WHERE [frameId] = last_insert_rowid();
