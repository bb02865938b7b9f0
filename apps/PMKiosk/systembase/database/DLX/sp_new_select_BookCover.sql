-- Every row of BookCover.
SELECT * FROM [BookCover];
