-- The rows of CreativeContent that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [CreativeContent] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
