-- A new row of ProductDestination from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ProductDestination] ([ProductId], [Destination], [IsEnabled], [ServiceLevel], [MediaSurface], [SortValue], [Tier], [IsBTCEnabled], [PriceableItemId], [UIName])
VALUES (@ProductId, @Destination, COALESCE(@IsEnabled, 1), @ServiceLevel, @MediaSurface, @SortValue, @Tier, COALESCE(@IsBTCEnabled, 0), @PriceableItemId, @UIName);
SELECT * FROM [ProductDestination] WHERE [productDestinationId] = last_insert_rowid();
