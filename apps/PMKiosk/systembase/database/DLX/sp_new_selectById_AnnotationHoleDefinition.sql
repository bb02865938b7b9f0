-- The row of AnnotationHoleDefinition with the id @annotationHoleDefinitionId.
SELECT * FROM [AnnotationHoleDefinition] WHERE [annotationHoleDefinitionId] = @annotationHoleDefinitionId;
