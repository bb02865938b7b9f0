-- The row of CreativeContent with the id @creativeContentId.
SELECT * FROM [CreativeContent] WHERE [creativeContentId] = @creativeContentId;
