-- The row of Preference with the id @preferenceId.
SELECT * FROM [Preference] WHERE [preferenceId] = @preferenceId;
