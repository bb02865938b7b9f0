-- Every row of CategoryToProductXRef.
SELECT * FROM [CategoryToProductXRef];
