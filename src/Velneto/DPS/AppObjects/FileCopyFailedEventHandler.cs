namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Handler for the event OnFileCopyFailed
	/// </summary>
	public delegate void OnFileCopyFailedHandler(object sender, FileCopyFailedEventArgs args);
}
