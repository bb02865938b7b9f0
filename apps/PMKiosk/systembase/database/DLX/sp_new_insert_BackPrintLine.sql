-- A new row of BackPrintLine from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [BackPrintLine] ([ownerBOName], [ownerId], [Line], [text])
VALUES (@ownerBOName, @ownerId, @Line, @text);
SELECT * FROM [BackPrintLine] WHERE [backPrintLineId] = last_insert_rowid();
