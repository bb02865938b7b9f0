-- The rows of Frame that belong to the parent row named by @imageSourceId.
SELECT * FROM [Frame] WHERE [imageSourceId] = @imageSourceId;
