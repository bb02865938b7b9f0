namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// A delegate to handle ProcessNavigation events in the ScannerDevice class
	/// </summary>
	public delegate void ProcessNavigationHandler(string navTo);
}
