-- The row of ChargeInfo with the id @chargeInfoId.
SELECT * FROM [ChargeInfo] WHERE [chargeInfoId] = @chargeInfoId;
