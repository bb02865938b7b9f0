-- Deletes the row of ChargeInfo with the id @chargeInfoId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ChargeInfo] WHERE [chargeInfoId] = @chargeInfoId;
