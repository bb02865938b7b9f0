-- The rows of Fulfiller that belong to the parent row named by @orderId.
SELECT * FROM [Fulfiller] WHERE [orderId] = @orderId;
