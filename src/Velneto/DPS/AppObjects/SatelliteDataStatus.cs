/*
 * Enumerates result codes of a satellite data lookup; Success is zero.
 */
namespace Velneto.DPS.AppObjects
{
	public enum SatelliteDataStatus
	{
		Success,

		DataFileNotFound,

		DataNotFoundInFile,

		UnableToAccessSatellite,
	}
}
