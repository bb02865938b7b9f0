-- Deletes the creative product with the id @RecordID: its ProductInfo row, its places in the categories and under its
-- virtual products.
DELETE FROM [CategoryToProductXRef] WHERE [ProductIdentifier] = (SELECT [ProductIdentifier] FROM [ProductInfo] WHERE [RecordID] = @RecordID);
DELETE FROM [VirtualToRepresentedProductXRef] WHERE [RepresentedProductIdentifier] = (SELECT [ProductIdentifier] FROM [ProductInfo] WHERE [RecordID] = @RecordID);
DELETE FROM [ProductInfo] WHERE [RecordID] = @RecordID;
