-- Deletes the row of SharedDevice with the id @sharedDeviceId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [SharedDevice] WHERE [sharedDeviceId] = @sharedDeviceId;
