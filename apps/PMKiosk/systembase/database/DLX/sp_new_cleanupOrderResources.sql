-- Releases the external files the order @orderId references (sp_new_cleanupExternalFileReferences deletes them).
UPDATE [ExternalFileRef] SET [refDeleted] = 1 WHERE [OwnerBOName] = 'Order' AND [OwnerId] = @orderId;
