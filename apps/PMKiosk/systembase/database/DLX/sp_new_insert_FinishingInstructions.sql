-- A new row of FinishingInstructions from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [FinishingInstructions] ([ownerBOName], [ownerId], [name], [value])
VALUES (@ownerBOName, @ownerId, @name, @value);
SELECT * FROM [FinishingInstructions] WHERE [finishingInstructionsId] = last_insert_rowid();
