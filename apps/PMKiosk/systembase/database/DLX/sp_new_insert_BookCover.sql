-- A new row of BookCover from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [BookCover] ([BookCoverIdentifier], [UIName], [UINameKey], [UIGlyphKey], [IsEnabled])
VALUES (@BookCoverIdentifier, @UIName, @UINameKey, @UIGlyphKey, COALESCE(@IsEnabled, 1));
SELECT * FROM [BookCover] WHERE [bookCoverId] = last_insert_rowid();
