-- The row of VirtualCreative with the id @virtualCreativeId.
SELECT * FROM [VirtualCreative] WHERE [virtualCreativeId] = @virtualCreativeId;
