-- Deletes the row of IncomingProductMap with the id @incomingProductMapId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [IncomingProductMap] WHERE [incomingProductMapId] = @incomingProductMapId;
