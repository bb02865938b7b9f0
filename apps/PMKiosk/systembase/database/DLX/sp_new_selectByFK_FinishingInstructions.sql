-- The rows of FinishingInstructions that belong to the parent row named by @ownerId, @ownerBOName.
SELECT * FROM [FinishingInstructions] WHERE [ownerId] = @ownerId AND [ownerBOName] = @ownerBOName;
