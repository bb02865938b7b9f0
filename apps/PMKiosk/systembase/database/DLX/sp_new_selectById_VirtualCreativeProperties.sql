-- The row of VirtualCreativeProperties with the id @virtualCreativePropertiesId.
SELECT * FROM [VirtualCreativeProperties] WHERE [virtualCreativePropertiesId] = @virtualCreativePropertiesId;
