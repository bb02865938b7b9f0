-- A new row of MovieTitle from the fields given (the parent's keys, the BO name, AddRow's fields); gives it back.
INSERT INTO [MovieTitle] ([productId], [titleName], [Line], [text])
VALUES (@productId, @titleName, @Line, @text);
SELECT * FROM [MovieTitle] WHERE [movieTitleId] = last_insert_rowid();
