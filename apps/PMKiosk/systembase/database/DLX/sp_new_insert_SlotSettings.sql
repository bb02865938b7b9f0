-- A new row of SlotSettings from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [SlotSettings] ([Slot], [GroupCode], [DataSource], [ConnectString])
VALUES (@Slot, @GroupCode, @DataSource, @ConnectString);
SELECT * FROM [SlotSettings] WHERE [slotSettingsId] = last_insert_rowid();
