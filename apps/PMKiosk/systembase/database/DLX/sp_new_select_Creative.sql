-- Every creative product (the view Creative).
SELECT * FROM [Creative];
