-- The row of CreativeContentInfo with the id @creativeContentInfoId.
SELECT * FROM [CreativeContentInfo] WHERE [creativeContentInfoId] = @creativeContentInfoId;
