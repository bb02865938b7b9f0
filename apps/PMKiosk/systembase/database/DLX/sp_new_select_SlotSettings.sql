-- Every row of SlotSettings.
SELECT * FROM [SlotSettings];
