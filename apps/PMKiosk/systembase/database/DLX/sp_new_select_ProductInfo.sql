-- Every row of ProductInfo.
SELECT * FROM [ProductInfo];
