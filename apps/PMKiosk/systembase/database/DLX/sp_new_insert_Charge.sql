-- A new row of Charge from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Charge] ([ownerBOName], [ownerId], [chargeIdentifier], [itemName], [type], [quantity], [unitPrice], [totalPrice], [priceOverride], [revenue])
VALUES (@ownerBOName, @ownerId, @chargeIdentifier, @itemName, @type, @quantity, @unitPrice, @totalPrice, @priceOverride, @revenue);
SELECT * FROM [Charge] WHERE [chargeId] = last_insert_rowid();
