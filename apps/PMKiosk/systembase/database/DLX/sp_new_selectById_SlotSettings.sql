-- The row of SlotSettings with the id @slotSettingsId.
SELECT * FROM [SlotSettings] WHERE [slotSettingsId] = @slotSettingsId;
