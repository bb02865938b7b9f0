-- Deletes the row of Charge with the id @chargeId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Charge] WHERE [chargeId] = @chargeId;
