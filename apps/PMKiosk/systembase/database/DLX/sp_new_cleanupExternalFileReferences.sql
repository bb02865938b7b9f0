-- The files that only released references name (the caller deletes them), then those references go.
SELECT DISTINCT [fullFileName] FROM [ExternalFileRef] WHERE [refDeleted] = 1 AND [fullFileName] IS NOT NULL
  AND [fullFileName] NOT IN (SELECT [fullFileName] FROM [ExternalFileRef] WHERE IFNULL([refDeleted], 0) = 0 AND [fullFileName] IS NOT NULL);
DELETE FROM [ExternalFileRef] WHERE [refDeleted] = 1;
