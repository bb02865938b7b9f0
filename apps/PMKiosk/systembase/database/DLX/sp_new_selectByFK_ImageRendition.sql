-- The rows of ImageRendition that belong to the parent row named by @frameId.
SELECT * FROM [ImageRendition] WHERE [frameId] = @frameId;
