-- A new row of ChargeInfo from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ChargeInfo] ([chargeIdentifier], [ItemName], [CategoryName])
VALUES (@chargeIdentifier, @ItemName, @CategoryName);
SELECT * FROM [ChargeInfo] WHERE [chargeInfoId] = last_insert_rowid();
