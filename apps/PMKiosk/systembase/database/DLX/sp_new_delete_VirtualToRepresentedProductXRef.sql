-- Deletes the row of VirtualToRepresentedProductXRef with the id @virtualToRepresentedProductXRefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [VirtualToRepresentedProductXRef] WHERE [virtualToRepresentedProductXRefId] = @virtualToRepresentedProductXRefId;
