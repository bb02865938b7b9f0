-- Deletes the row of ExternalFileRef with the id @externalFileRefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ExternalFileRef] WHERE [externalFileRefId] = @externalFileRefId;
