-- The rows of OrderAttribute that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [OrderAttribute] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
