-- Deletes the row of ProductFeature with the id @productFeatureId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductFeature] WHERE [productFeatureId] = @productFeatureId;
