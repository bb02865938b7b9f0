-- Every row of VirtualToRepresentedProductXRef.
SELECT * FROM [VirtualToRepresentedProductXRef];
