-- A new row of VirtualCreativeProperties from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [VirtualCreativeProperties] ([VirtualProductIdentifier], [BorderCDName], [Name], [Value])
VALUES (@VirtualProductIdentifier, @BorderCDName, @Name, @Value);
SELECT * FROM [VirtualCreativeProperties] WHERE [virtualCreativePropertiesId] = last_insert_rowid();
