-- Releases the external files the order @orderId references (sp_new_cleanupExternalFileReferences deletes them)
-- and marks the order's resources removed (the order lists load no such order again).
UPDATE [ExternalFileRef] SET [refDeleted] = 1 WHERE [OwnerBOName] = 'Order' AND [OwnerId] = @orderId;
UPDATE [Order] SET [resourcesRemoved] = 1 WHERE [orderId] = @orderId;
