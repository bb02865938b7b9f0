-- The row of Tax with the id @taxId.
SELECT * FROM [Tax] WHERE [taxId] = @taxId;
