-- The row of ExternalFileRef with the id @externalFileRefId.
SELECT * FROM [ExternalFileRef] WHERE [externalFileRefId] = @externalFileRefId;
