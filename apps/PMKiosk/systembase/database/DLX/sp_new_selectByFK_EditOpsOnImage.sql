-- The rows of EditOpsOnImage that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [EditOpsOnImage] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
