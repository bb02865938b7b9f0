-- The row of MovieTitle with the id @movieTitleId.
SELECT * FROM [MovieTitle] WHERE [movieTitleId] = @movieTitleId;
