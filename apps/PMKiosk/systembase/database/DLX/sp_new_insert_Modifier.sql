-- A new row of Modifier from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Modifier] ([ownerBOName], [ownerId], [modifierItemName], [quantity], [unitPrice], [totalPrice])
VALUES (@ownerBOName, @ownerId, @modifierItemName, @quantity, @unitPrice, @totalPrice);
SELECT * FROM [Modifier] WHERE [modifierId] = last_insert_rowid();
