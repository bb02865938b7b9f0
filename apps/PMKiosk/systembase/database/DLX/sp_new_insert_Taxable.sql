-- A new row of Taxable from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Taxable] ([ItemName], [TaxItemIdToApply])
VALUES (@ItemName, @TaxItemIdToApply);
SELECT * FROM [Taxable] WHERE [taxableId] = last_insert_rowid();
