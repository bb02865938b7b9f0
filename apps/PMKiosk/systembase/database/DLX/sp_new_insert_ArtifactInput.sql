-- A new row of ArtifactInput from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ArtifactInput] ([productId], [factoryId], [InputBOName], [InputBOId], [fileName])
VALUES (@productId, @factoryId, @InputBOName, @InputBOId, @fileName);
SELECT * FROM [ArtifactInput] WHERE [artifactInputId] = last_insert_rowid();
