-- Every row of CreativeContentInfo.
SELECT * FROM [CreativeContentInfo];
