-- The row of ProductInfo with the id @RecordID.
SELECT * FROM [ProductInfo] WHERE [RecordID] = @RecordID;
