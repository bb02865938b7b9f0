-- The rows of Preference that belong to the parent row named by @orderId.
SELECT * FROM [Preference] WHERE [orderId] = @orderId;
