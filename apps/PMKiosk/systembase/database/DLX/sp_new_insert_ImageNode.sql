-- A new row of ImageNode from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ImageNode] ([productId], [factoryId], [InputBOName], [InputBOId], [imageRenditionId], [sequenceNumber], [quantity], [imageChain2], [PostProductImageChain])
VALUES (@productId, @factoryId, @InputBOName, @InputBOId, @imageRenditionId, @sequenceNumber, @quantity, @imageChain2, @PostProductImageChain);
SELECT * FROM [ImageNode] WHERE [imageNodeId] = last_insert_rowid();
