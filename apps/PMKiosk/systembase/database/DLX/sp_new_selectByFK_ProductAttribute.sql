-- The rows of ProductAttribute that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [ProductAttribute] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
