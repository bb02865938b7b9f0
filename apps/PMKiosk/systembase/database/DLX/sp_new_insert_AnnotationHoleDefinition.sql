-- A new row of AnnotationHoleDefinition from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [AnnotationHoleDefinition] ([ProductIdentifier], [Name], [IsEnabled])
VALUES (@ProductIdentifier, @Name, COALESCE(@IsEnabled, 1));
SELECT * FROM [AnnotationHoleDefinition] WHERE [annotationHoleDefinitionId] = last_insert_rowid();
