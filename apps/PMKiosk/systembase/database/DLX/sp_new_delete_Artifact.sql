-- Deletes the row of Artifact with the id @artifactId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Artifact] WHERE [artifactId] = @artifactId;
