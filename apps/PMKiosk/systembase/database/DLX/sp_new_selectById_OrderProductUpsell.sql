-- The row of OrderProductUpsell with the id @orderProductUpsellId.
SELECT * FROM [OrderProductUpsell] WHERE [orderProductUpsellId] = @orderProductUpsellId;
