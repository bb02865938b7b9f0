-- A new row of ServiceLevel from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [ServiceLevel] ([ServiceLevel], [Destination], [UIName], [SortValue], [IsEnabled])
VALUES (@ServiceLevel, @Destination, @UIName, @SortValue, COALESCE(@IsEnabled, 1));
SELECT * FROM [ServiceLevel] WHERE [serviceLevelId] = last_insert_rowid();
