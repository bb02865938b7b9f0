-- The rows of Modifier that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [Modifier] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
