-- The row of LicensedAudio with the id @licensedAudioId.
SELECT * FROM [LicensedAudio] WHERE [licensedAudioId] = @licensedAudioId;
