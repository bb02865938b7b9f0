-- Every row of BookCoverAttributes.
SELECT * FROM [BookCoverAttributes];
