-- The row of OutgoingProductMap with the id @outgoingProductMapId.
SELECT * FROM [OutgoingProductMap] WHERE [outgoingProductMapId] = @outgoingProductMapId;
