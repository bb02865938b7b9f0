-- Deletes the row of OrderAttribute with the id @orderAttributeId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [OrderAttribute] WHERE [orderAttributeId] = @orderAttributeId;
