-- Every row of AnnotationHoleDefinition.
SELECT * FROM [AnnotationHoleDefinition];
