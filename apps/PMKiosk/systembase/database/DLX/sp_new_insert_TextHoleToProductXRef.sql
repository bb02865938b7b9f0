-- A new row of TextHoleToProductXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [TextHoleToProductXRef] ([ProductIdentifier], [TextHoleName])
VALUES (@ProductIdentifier, @TextHoleName);
SELECT * FROM [TextHoleToProductXRef] WHERE [textHoleToProductXRefId] = last_insert_rowid();
