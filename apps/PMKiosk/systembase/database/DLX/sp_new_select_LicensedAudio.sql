-- Every row of LicensedAudio.
SELECT * FROM [LicensedAudio];
