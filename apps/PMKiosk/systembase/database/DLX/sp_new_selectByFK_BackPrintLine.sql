-- The rows of BackPrintLine that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [BackPrintLine] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
