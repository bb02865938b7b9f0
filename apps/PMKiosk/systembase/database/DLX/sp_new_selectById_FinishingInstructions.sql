-- The row of FinishingInstructions with the id @finishingInstructionsId.
SELECT * FROM [FinishingInstructions] WHERE [finishingInstructionsId] = @finishingInstructionsId;
