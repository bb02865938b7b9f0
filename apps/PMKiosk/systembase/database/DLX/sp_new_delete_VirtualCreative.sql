-- Deletes the virtual creative with the id @virtualCreativeId: its ProductInfo row, its places in the categories and its
-- properties.
DELETE FROM [CategoryToProductXRef] WHERE [ProductIdentifier] = (SELECT [ProductIdentifier] FROM [ProductInfo] WHERE [RecordID] = @virtualCreativeId);
DELETE FROM [VirtualCreativeProperties] WHERE [VirtualProductIdentifier] = (SELECT [ProductIdentifier] FROM [ProductInfo] WHERE [RecordID] = @virtualCreativeId);
DELETE FROM [ProductInfo] WHERE [RecordID] = @virtualCreativeId;
