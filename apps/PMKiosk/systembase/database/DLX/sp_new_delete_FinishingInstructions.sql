-- Deletes the row of FinishingInstructions with the id @finishingInstructionsId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [FinishingInstructions] WHERE [finishingInstructionsId] = @finishingInstructionsId;
