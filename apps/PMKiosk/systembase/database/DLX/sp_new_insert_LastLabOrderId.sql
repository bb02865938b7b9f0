-- A new row of LastLabOrderId from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [LastLabOrderId] ([orderId], [labOrderId])
VALUES (@orderId, @labOrderId);
SELECT * FROM [LastLabOrderId] WHERE [lastLabOrderIdId] = last_insert_rowid();
