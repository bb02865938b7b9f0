-- Deletes the row of VirtualCreative with the id @virtualCreativeId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [VirtualCreative] WHERE [virtualCreativeId] = @virtualCreativeId;
