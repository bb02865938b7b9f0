-- A new row of Creative from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Creative] ([CreativeID], [CreativeName], [ContentType], [FileName], [Destination], [IsEnabled])
VALUES (@CreativeID, @CreativeName, @ContentType, @FileName, @Destination, COALESCE(@IsEnabled, 1));
SELECT * FROM [Creative] WHERE [creativeRowId] = last_insert_rowid();
