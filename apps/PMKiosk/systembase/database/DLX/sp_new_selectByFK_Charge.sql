-- The rows of Charge that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [Charge] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
