-- The row of Price with the id @priceId.
SELECT * FROM [Price] WHERE [priceId] = @priceId;
