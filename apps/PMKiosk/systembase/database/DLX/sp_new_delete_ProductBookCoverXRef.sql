-- Deletes the row of ProductBookCoverXRef with the id @productBookCoverXRefId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ProductBookCoverXRef] WHERE [productBookCoverXRefId] = @productBookCoverXRefId;
