-- Every row of ChargeDestination.
SELECT * FROM [ChargeDestination];
