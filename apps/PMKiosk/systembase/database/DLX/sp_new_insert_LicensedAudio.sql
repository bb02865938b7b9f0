-- A new row of LicensedAudio from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [LicensedAudio] ([Name], [CategoryName], [title], [contentPath], [vendorId], [sortValue], [IsEnabled])
VALUES (@Name, @CategoryName, @title, @contentPath, @vendorId, @sortValue, COALESCE(@IsEnabled, 1));
SELECT * FROM [LicensedAudio] WHERE [licensedAudioId] = last_insert_rowid();
