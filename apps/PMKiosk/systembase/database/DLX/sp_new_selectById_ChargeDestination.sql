-- The row of ChargeDestination with the id @chargeDestinationId.
SELECT * FROM [ChargeDestination] WHERE [chargeDestinationId] = @chargeDestinationId;
