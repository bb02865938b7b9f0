namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Defines the properties of day.
	/// </summary>
	public enum DayProperty
	{
		/// <summary>
		/// Property indicating the hour at which the startup operation is to occur.
		/// </summary>
		STARTUP_HOUR,

		/// <summary>
		/// Property indicating the minute at which the startup operation is to occur.
		/// </summary>
		STARTUP_MINUTE,

		/// <summary>
		/// Property indicating the hour at which the shut down operation is to occur.
		/// </summary>
		SHUTDOWN_HOUR,

		/// <summary>
		/// Property indicating the minute at which the shut down operation is to occur.
		/// </summary>
		SHUTDOWN_MINUTE,

		// the spellings of the XL setup screen (FormSetupAutoShutdownStartupXL)
		StartupHour = STARTUP_HOUR,
		StartupMinutes = STARTUP_MINUTE,
		ShutdownHour = SHUTDOWN_HOUR,
		ShutdownMinutes = SHUTDOWN_MINUTE
	}
}
