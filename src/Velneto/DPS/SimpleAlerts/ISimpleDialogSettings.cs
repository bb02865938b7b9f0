/*
 * Declares the settings contract that a dialog form implements, so SimpleDialogHelper can pass its
 * auto-dismiss, button, key and text properties straight through to the form.
 */
namespace Velneto.DPS.SimpleAlerts
{
	/// <summary>
	/// Interface to the simple dialog data and screen
	/// </summary>
	public interface ISimpleDialogSettings
	{
		int AutoDismissSeconds { get; set; }
		int AutoDismissButtonIndex { get; set; }
		void UpdateButtonsAndLabels();
		int ButtonPressed { get; set; }

		#region Database Key Properties

		/// <summary>
		/// Write-only, so callers can set the background key but can never read it back through
		/// this interface.
		/// </summary>
		string BackgroundDatabaseKey { set; }
		string ButtonDatabaseKeys { get; set; }
		string LabelDatabaseKeys { get; set; }
		string LabelColorKeys { get; set; }
		string MessageDatabaseKey { get; set; }
		string TitleDatabaseKey { get; set; }
		string MessageText { get; set; }
		string TitleText { get; set; }

		#endregion
	}
}
