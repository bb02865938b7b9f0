-- The row of ArtifactInput with the id @artifactInputId.
SELECT * FROM [ArtifactInput] WHERE [artifactInputId] = @artifactInputId;
