-- The row of EditOpsOnImage with the id @editOpsOnImageId.
SELECT * FROM [EditOpsOnImage] WHERE [editOpsOnImageId] = @editOpsOnImageId;
