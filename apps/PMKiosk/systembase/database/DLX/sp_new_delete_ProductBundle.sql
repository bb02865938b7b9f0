-- Deletes the row of ProductBundle with the id @productBundleId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductBundle] WHERE [productBundleId] = @productBundleId;
