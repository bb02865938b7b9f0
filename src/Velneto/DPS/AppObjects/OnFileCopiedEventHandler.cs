namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// Handler for the event OnFileCopied
	/// </summary>
	public delegate void OnFileCopiedEventHandler(object sender, FileCopiedEventArgs args);
}
