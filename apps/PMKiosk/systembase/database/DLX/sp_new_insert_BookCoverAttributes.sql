-- A new row of BookCoverAttributes from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [BookCoverAttributes] ([BookCoverIdentifier], [Name], [Value])
VALUES (@BookCoverIdentifier, @Name, @Value);
SELECT * FROM [BookCoverAttributes] WHERE [bookCoverAttributesId] = last_insert_rowid();
