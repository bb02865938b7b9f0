-- Deletes the row of Order with the id @orderId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Order] WHERE [orderId] = @orderId;
