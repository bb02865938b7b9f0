-- Deletes the row of Customer with the id @customerInfoId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Customer] WHERE [customerInfoId] = @customerInfoId;
