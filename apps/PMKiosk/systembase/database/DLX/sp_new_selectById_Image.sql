-- The row of Image with the id @imageId.
SELECT * FROM [Image] WHERE [imageId] = @imageId;
