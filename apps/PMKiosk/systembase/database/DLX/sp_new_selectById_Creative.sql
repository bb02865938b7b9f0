-- The creative product with the id @RecordID (its ProductInfo row's).
SELECT * FROM [Creative] WHERE [RecordID] = @RecordID;
