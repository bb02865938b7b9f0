-- The row of Modifier with the id @modifierId.
SELECT * FROM [Modifier] WHERE [modifierId] = @modifierId;
