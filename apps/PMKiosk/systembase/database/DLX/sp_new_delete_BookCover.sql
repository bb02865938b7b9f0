-- Deletes the row of BookCover with the id @bookCoverId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [BookCover] WHERE [bookCoverId] = @bookCoverId;
