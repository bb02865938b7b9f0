-- The row of OrderAttribute with the id @orderAttributeId.
SELECT * FROM [OrderAttribute] WHERE [orderAttributeId] = @orderAttributeId;
