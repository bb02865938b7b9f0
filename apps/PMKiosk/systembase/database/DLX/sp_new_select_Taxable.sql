-- Every row of Taxable.
SELECT * FROM [Taxable];
