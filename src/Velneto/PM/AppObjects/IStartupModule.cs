namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Called while starting up the application to give modules a chance to init.
	/// </summary>
	public interface IStartupModule
	{
		/// <summary>
		/// Cause the Startup module to init the module.
		/// </summary>
		void StartStartup();

		/// <summary>
		/// Signals that progress was made in the startup process for this module.
		/// </summary>
		event StartupProgress StartupProgress;
		event StartupDone StartupDone;
	}

	#region Event Signatures
	/// <summary>
	/// Used to signal that progress was made in the startup process.
	/// </summary>
	/// <param name="percent">Int 0-100 value of progress.</param>
	/// <param name="phase">Startup phase just completed (see PerfEventPhases)</param>
	public delegate void StartupProgress( int percent, string phase, bool phaseSuccessful );
	/// <summary>
	/// Signals that the entire startup procedure completed.
	/// </summary>
	/// <param name="success">true iff all modules returned successful.</param>
	public delegate void StartupDone( bool success );
	#endregion
}
