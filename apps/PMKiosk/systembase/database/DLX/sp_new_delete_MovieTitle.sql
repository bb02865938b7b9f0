-- Deletes the row of MovieTitle with the id @movieTitleId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [MovieTitle] WHERE [movieTitleId] = @movieTitleId;
