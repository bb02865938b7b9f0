-- The row of ProductFeature with the id @productFeatureId.
SELECT * FROM [ProductFeature] WHERE [productFeatureId] = @productFeatureId;
