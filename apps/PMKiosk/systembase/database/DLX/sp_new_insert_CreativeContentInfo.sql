-- A new row of CreativeContentInfo from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CreativeContentInfo] ([ProductIdentifier], [Identifier], [Type], [FileName])
VALUES (@ProductIdentifier, @Identifier, @Type, @FileName);
SELECT * FROM [CreativeContentInfo] WHERE [creativeContentInfoId] = last_insert_rowid();
