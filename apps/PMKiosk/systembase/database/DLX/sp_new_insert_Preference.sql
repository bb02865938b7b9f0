-- A new row of Preference from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [Preference] ([orderId], [name], [value])
VALUES (@orderId, @name, @value);
SELECT * FROM [Preference] WHERE [preferenceId] = last_insert_rowid();
