-- Every row of Translation.
SELECT * FROM [Translation];
