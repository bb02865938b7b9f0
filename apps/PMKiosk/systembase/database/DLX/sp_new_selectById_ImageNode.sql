-- The row of ImageNode with the id @imageNodeId.
SELECT * FROM [ImageNode] WHERE [imageNodeId] = @imageNodeId;
