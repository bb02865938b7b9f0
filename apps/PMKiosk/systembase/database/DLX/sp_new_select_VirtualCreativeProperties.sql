-- Every row of VirtualCreativeProperties.
SELECT * FROM [VirtualCreativeProperties];
