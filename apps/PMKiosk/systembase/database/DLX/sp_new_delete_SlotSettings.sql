-- Deletes the row of SlotSettings with the id @slotSettingsId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [SlotSettings] WHERE [slotSettingsId] = @slotSettingsId;
