-- Every row of ExternalFileRef.
SELECT * FROM [ExternalFileRef];
