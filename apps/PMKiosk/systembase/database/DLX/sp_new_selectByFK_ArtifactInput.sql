-- The rows of ArtifactInput that belong to the parent row named by @productId.
SELECT * FROM [ArtifactInput] WHERE [productId] = @productId;
