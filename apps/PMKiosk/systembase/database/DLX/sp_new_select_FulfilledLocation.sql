-- Every row of FulfilledLocation.
SELECT * FROM [FulfilledLocation];
