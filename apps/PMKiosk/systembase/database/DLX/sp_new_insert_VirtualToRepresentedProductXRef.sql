-- A new row of VirtualToRepresentedProductXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [VirtualToRepresentedProductXRef] ([VirtualProductIdentifier], [RepresentedProductIdentifier], [IsVelnetoInstalled])
VALUES (@VirtualProductIdentifier, @RepresentedProductIdentifier, COALESCE(@IsVelnetoInstalled, 1));
SELECT * FROM [VirtualToRepresentedProductXRef] WHERE [virtualToRepresentedProductXRefId] = last_insert_rowid();
