-- The row of BookCover with the id @bookCoverId.
SELECT * FROM [BookCover] WHERE [bookCoverId] = @bookCoverId;
