-- Every row of TextHoleToProductXRef.
SELECT * FROM [TextHoleToProductXRef];
