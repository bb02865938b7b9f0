-- Deletes the row of BookCoverAttributes with the id @bookCoverAttributesId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [BookCoverAttributes] WHERE [bookCoverAttributesId] = @bookCoverAttributesId;
