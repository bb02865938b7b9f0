-- Every row of VirtualCreative.
SELECT * FROM [VirtualCreative];
