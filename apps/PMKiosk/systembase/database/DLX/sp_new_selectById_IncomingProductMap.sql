-- The row of IncomingProductMap with the id @incomingProductMapId.
SELECT * FROM [IncomingProductMap] WHERE [incomingProductMapId] = @incomingProductMapId;
