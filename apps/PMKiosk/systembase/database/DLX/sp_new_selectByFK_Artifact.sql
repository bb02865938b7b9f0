-- The rows of Artifact that belong to the parent row named by @orderId.
SELECT * FROM [Artifact] WHERE [orderId] = @orderId;
