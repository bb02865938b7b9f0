-- Deletes the row of LastLabOrderId with the id @lastLabOrderIdId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [LastLabOrderId] WHERE [lastLabOrderIdId] = @lastLabOrderIdId;
