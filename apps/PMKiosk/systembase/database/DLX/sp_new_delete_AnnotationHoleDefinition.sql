-- Deletes the row of AnnotationHoleDefinition with the id @annotationHoleDefinitionId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [AnnotationHoleDefinition] WHERE [annotationHoleDefinitionId] = @annotationHoleDefinitionId;
