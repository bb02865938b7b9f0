-- A new row of ProductBookCoverXRef from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductBookCoverXRef] ([ProductIdentifier], [BookCoverIdentifier])
VALUES (@ProductIdentifier, @BookCoverIdentifier);
SELECT * FROM [ProductBookCoverXRef] WHERE [productBookCoverXRefId] = last_insert_rowid();
