-- Deletes the row of Modifier with the id @modifierId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [Modifier] WHERE [modifierId] = @modifierId;
