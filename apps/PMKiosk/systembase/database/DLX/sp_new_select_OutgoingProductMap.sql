-- Every row of OutgoingProductMap.
SELECT * FROM [OutgoingProductMap];
