-- The row of VirtualToRepresentedProductXRef with the id @virtualToRepresentedProductXRefId.
SELECT * FROM [VirtualToRepresentedProductXRef] WHERE [virtualToRepresentedProductXRefId] = @virtualToRepresentedProductXRefId;
