-- A new row of CreativeContent from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [CreativeContent] ([ownerBOName], [ownerId], [contentType], [identifier], [fileName], [value])
VALUES (@ownerBOName, @ownerId, @contentType, @identifier, @fileName, @value);
SELECT * FROM [CreativeContent] WHERE [creativeContentId] = last_insert_rowid();
