-- A new row of OrderProductUpsell from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [OrderProductUpsell] ([orderId], [productIdentifier], [accepted])
VALUES (@orderId, @productIdentifier, @accepted);
SELECT * FROM [OrderProductUpsell] WHERE [orderProductUpsellId] = last_insert_rowid();
