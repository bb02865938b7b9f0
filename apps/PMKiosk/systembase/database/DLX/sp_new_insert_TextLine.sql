-- A new row of TextLine from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [TextLine] ([productId], [Line], [text], [textHoleName], [font])
VALUES (@productId, @Line, @text, @textHoleName, @font);
SELECT * FROM [TextLine] WHERE [textLineId] = last_insert_rowid();
