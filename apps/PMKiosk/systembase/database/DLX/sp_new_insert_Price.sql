-- A new row of Price from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Price] ([PriceableItemId], [MinQty], [SolePriceInUnits], [SolePriceInMoolah], [BandPriceInUnits], [BandPriceInMoolah], [Tier], [UPCOverride], [isVelnetoInstalled])
VALUES (@PriceableItemId, @MinQty, @SolePriceInUnits, @SolePriceInMoolah, @BandPriceInUnits, @BandPriceInMoolah, @Tier, @UPCOverride, @isVelnetoInstalled);
SELECT * FROM [Price] WHERE [priceId] = last_insert_rowid();
