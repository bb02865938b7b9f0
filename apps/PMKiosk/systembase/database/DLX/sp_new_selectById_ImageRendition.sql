-- The row of ImageRendition with the id @imageRenditionId.
SELECT * FROM [ImageRendition] WHERE [imageRenditionId] = @imageRenditionId;
