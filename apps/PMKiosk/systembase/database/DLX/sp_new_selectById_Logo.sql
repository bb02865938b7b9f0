-- The row of Logo with the id @logoId.
SELECT * FROM [Logo] WHERE [logoId] = @logoId;
