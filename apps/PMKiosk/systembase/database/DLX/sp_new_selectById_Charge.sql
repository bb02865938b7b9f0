-- The row of Charge with the id @chargeId.
SELECT * FROM [Charge] WHERE [chargeId] = @chargeId;
