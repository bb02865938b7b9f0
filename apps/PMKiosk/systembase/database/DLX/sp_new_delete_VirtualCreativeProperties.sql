-- Deletes the row of VirtualCreativeProperties with the id @virtualCreativePropertiesId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [VirtualCreativeProperties] WHERE [virtualCreativePropertiesId] = @virtualCreativePropertiesId;
