-- Deletes the row of LicensedAudio with the id @licensedAudioId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [LicensedAudio] WHERE [licensedAudioId] = @licensedAudioId;
