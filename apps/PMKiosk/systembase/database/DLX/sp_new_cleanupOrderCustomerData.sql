-- Deletes the customer data of the order @orderId.
DELETE FROM [Customer] WHERE [orderId] = @orderId;
