-- The row of Artifact with the id @artifactId.
SELECT * FROM [Artifact] WHERE [artifactId] = @artifactId;
