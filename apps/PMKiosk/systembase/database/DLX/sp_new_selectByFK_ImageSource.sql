-- The rows of ImageSource that belong to the parent row named by @orderId.
SELECT * FROM [ImageSource] WHERE [orderId] = @orderId;
