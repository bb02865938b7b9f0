-- The row of Frame with the id @frameId.
SELECT * FROM [Frame] WHERE [frameId] = @frameId;
