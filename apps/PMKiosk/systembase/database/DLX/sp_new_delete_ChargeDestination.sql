-- Deletes the row of ChargeDestination with the id @chargeDestinationId (and, through the foreign keys and triggers, what it owns).
DELETE FROM [ChargeDestination] WHERE [chargeDestinationId] = @chargeDestinationId;
