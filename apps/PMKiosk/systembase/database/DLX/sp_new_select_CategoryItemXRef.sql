-- Every row of CategoryItemXRef.
SELECT * FROM [CategoryItemXRef];
