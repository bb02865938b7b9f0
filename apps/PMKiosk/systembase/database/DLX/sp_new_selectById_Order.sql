-- The row of Order with the id @orderId.
SELECT * FROM [Order] WHERE [orderId] = @orderId;
