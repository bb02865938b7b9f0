-- A new row of ImageRendition from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ImageRendition] ([frameId], [imageChain], [fileName])
VALUES (@frameId, @imageChain, @fileName);
SELECT * FROM [ImageRendition] WHERE [imageRenditionId] = last_insert_rowid();
