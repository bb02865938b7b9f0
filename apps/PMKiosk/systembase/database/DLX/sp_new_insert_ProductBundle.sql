-- A new row of ProductBundle from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductBundle] ([BundleName], [ProductIdentifier], [Quantity], [BundleGroupId], [latest])
VALUES (@BundleName, @ProductIdentifier, @Quantity, @BundleGroupId, COALESCE(@latest, 1));
SELECT * FROM [ProductBundle] WHERE [productBundleId] = last_insert_rowid();
