-- Deletes the row of Price with the id @priceId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Price] WHERE [priceId] = @priceId;
