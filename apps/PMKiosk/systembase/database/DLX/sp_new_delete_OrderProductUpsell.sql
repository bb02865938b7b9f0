-- Deletes the row of OrderProductUpsell with the id @orderProductUpsellId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [OrderProductUpsell] WHERE [orderProductUpsellId] = @orderProductUpsellId;
