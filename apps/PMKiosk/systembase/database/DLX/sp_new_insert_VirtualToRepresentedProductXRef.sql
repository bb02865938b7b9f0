-- A new row of VirtualToRepresentedProductXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [VirtualToRepresentedProductXRef] ([VirtualProductIdentifier], [RepresentedProductIdentifier])
VALUES (@VirtualProductIdentifier, @RepresentedProductIdentifier);
SELECT * FROM [VirtualToRepresentedProductXRef] WHERE [virtualToRepresentedProductXRefId] = last_insert_rowid();
