-- The row of BookCoverAttributes with the id @bookCoverAttributesId.
SELECT * FROM [BookCoverAttributes] WHERE [bookCoverAttributesId] = @bookCoverAttributesId;
