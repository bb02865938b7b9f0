-- The row of ProductBookCoverXRef with the id @productBookCoverXRefId.
SELECT * FROM [ProductBookCoverXRef] WHERE [productBookCoverXRefId] = @productBookCoverXRefId;
