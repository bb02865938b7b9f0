-- The row of Taxable with the id @taxableId.
SELECT * FROM [Taxable] WHERE [taxableId] = @taxableId;
