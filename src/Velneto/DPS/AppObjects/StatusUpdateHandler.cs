namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// A delegate to handle StatusUpdate events in the ScannerDevice interface
	/// </summary>
	public delegate void StatusUpdateHandler(string DatabaseKey, int TotalScanned);
}
