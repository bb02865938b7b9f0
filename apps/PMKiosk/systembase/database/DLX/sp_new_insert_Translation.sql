-- A new row of Translation from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Translation] ([LookupKey], [languageCode], [Text])
VALUES (@LookupKey, @languageCode, @Text);
SELECT * FROM [Translation] WHERE [translationId] = last_insert_rowid();
