-- The row of ImageSource with the id @imageSourceId.
SELECT * FROM [ImageSource] WHERE [imageSourceId] = @imageSourceId;
