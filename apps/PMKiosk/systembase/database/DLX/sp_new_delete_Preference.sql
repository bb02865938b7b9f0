-- Deletes the row of Preference with the id @preferenceId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Preference] WHERE [preferenceId] = @preferenceId;
