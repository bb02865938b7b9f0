-- A new row of Version from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Version] ([object], [version])
VALUES (@object, @version);
SELECT * FROM [Version] WHERE [versionId] = last_insert_rowid();
