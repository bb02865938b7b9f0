-- Every row of ChargeInfo.
SELECT * FROM [ChargeInfo];
