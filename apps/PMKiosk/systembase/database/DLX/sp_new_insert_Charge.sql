-- A new row of Charge from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Charge] ([ownerBOName], [ownerId], [chargeIdentifier], [itemName], [type], [quantity], [unitPrice], [totalPrice], [priceOverride], [revenue], [completionStatus], [originalDestination], [fulfilledDestination], [creatorId], [name], [upc], [percentage], [value])
VALUES (@ownerBOName, @ownerId, @chargeIdentifier, @itemName, @type, @quantity, @unitPrice, @totalPrice, @priceOverride, @revenue, COALESCE(@completionStatus, 0), @originalDestination, @fulfilledDestination, @creatorId, @name, @upc, @percentage, @value);
SELECT * FROM [Charge] WHERE [chargeId] = last_insert_rowid();
