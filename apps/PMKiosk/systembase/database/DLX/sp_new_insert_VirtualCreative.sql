-- A new row of VirtualCreative from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [VirtualCreative] ([VirtualProductIdentifier], [UIName], [SpecFileName], [IsEnabled], [SortValue])
VALUES (@VirtualProductIdentifier, @UIName, @SpecFileName, COALESCE(@IsEnabled, 1), @SortValue);
SELECT * FROM [VirtualCreative] WHERE [virtualCreativeId] = last_insert_rowid();
