-- The row of Version with the id @versionId.
SELECT * FROM [Version] WHERE [versionId] = @versionId;
