-- The rows of Product that belong to the parent row named by @orderId.
SELECT * FROM [Product] WHERE [orderId] = @orderId;
