-- The rows of Image that belong to the parent row named by @frameId.
SELECT * FROM [Image] WHERE [frameId] = @frameId;
