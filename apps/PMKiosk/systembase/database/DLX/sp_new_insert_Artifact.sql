-- A new row of Artifact from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Artifact] ([orderId], [factoryId], [type], [fileName])
VALUES (@orderId, @factoryId, @type, @fileName);
SELECT * FROM [Artifact] WHERE [artifactId] = last_insert_rowid();
