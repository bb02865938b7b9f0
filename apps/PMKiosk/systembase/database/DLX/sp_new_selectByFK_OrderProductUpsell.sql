-- The rows of OrderProductUpsell that belong to the parent row named by @orderId.
SELECT * FROM [OrderProductUpsell] WHERE [orderId] = @orderId;
