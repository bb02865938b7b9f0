-- Every row of SharedDevice.
SELECT * FROM [SharedDevice];
