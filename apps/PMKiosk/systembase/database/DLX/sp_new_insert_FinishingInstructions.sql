-- A new row of FinishingInstructions from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [FinishingInstructions] ([ownerBOName], [ownerId], [localizedName], [localizedValue])
VALUES (@ownerBOName, @ownerId, @localizedName, @localizedValue);
SELECT * FROM [FinishingInstructions] WHERE [finishingInstructionsId] = last_insert_rowid();
