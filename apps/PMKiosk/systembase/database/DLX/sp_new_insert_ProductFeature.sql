-- A new row of ProductFeature from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductFeature] ([productId], [name], [value])
VALUES (@productId, @name, @value);
SELECT * FROM [ProductFeature] WHERE [productFeatureId] = last_insert_rowid();
