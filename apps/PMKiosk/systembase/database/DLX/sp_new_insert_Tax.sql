-- A new row of Tax from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Tax] ([Name], [TaxItemIdToApply], [rate])
VALUES (@Name, @TaxItemIdToApply, @rate);
SELECT * FROM [Tax] WHERE [taxId] = last_insert_rowid();
