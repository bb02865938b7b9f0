-- A new row of BOConfigParam from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [BOConfigParam] ([paramName], [paramValue])
VALUES (@paramName, @paramValue);
SELECT * FROM [BOConfigParam] WHERE [paramId] = last_insert_rowid();
