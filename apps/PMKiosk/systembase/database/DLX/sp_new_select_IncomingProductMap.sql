-- Every row of IncomingProductMap.
SELECT * FROM [IncomingProductMap];
