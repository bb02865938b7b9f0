-- The rows of Customer that belong to the parent row named by @orderId.
SELECT * FROM [Customer] WHERE [orderId] = @orderId;
