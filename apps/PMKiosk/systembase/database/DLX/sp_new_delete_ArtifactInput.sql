-- Deletes the row of ArtifactInput with the id @artifactInputId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ArtifactInput] WHERE [artifactInputId] = @artifactInputId;
