-- Deletes the row of OutgoingProductMap with the id @outgoingProductMapId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [OutgoingProductMap] WHERE [outgoingProductMapId] = @outgoingProductMapId;
