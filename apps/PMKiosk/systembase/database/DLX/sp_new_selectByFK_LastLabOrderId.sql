-- The rows of LastLabOrderId that belong to the parent row named by @orderId.
SELECT * FROM [LastLabOrderId] WHERE [orderId] = @orderId;
