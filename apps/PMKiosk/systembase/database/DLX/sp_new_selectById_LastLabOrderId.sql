-- The row of LastLabOrderId with the id @lastLabOrderIdId.
SELECT * FROM [LastLabOrderId] WHERE [lastLabOrderIdId] = @lastLabOrderIdId;
