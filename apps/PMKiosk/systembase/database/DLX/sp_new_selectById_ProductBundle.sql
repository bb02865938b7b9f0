-- The row of ProductBundle with the id @productBundleId.
SELECT * FROM [ProductBundle] WHERE [productBundleId] = @productBundleId;
