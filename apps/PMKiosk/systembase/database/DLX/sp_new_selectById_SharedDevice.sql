-- The row of SharedDevice with the id @sharedDeviceId.
SELECT * FROM [SharedDevice] WHERE [sharedDeviceId] = @sharedDeviceId;
