namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Handler for the event OnListChanged
	/// </summary>
	public delegate void OnListChangedHandler(object sender, ListChangedEventArgs args);
}
