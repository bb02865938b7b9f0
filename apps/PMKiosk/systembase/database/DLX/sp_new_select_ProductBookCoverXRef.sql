-- Every row of ProductBookCoverXRef.
SELECT * FROM [ProductBookCoverXRef];
