-- A new row of Logo from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Logo] ([productId], [logoName], [fileName])
VALUES (@productId, @logoName, @fileName);
SELECT * FROM [Logo] WHERE [logoId] = last_insert_rowid();
