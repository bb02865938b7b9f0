-- The rows of ExternalFileRef that belong to the parent row named by @OwnerId, @OwnerBOName.
SELECT * FROM [ExternalFileRef] WHERE [OwnerId] = @OwnerId AND [OwnerBOName] = @OwnerBOName;
