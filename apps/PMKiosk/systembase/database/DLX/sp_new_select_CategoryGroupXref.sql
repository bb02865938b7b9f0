-- Every row of CategoryGroupXref.
SELECT * FROM [CategoryGroupXref];
