/*
 * Declares the contract for setting up a dialog from database keys or literal text, optionally
 * auto-dismissing it, showing it modally and reading back the pressed button.
 */
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.SimpleAlerts
{
	/// <summary>
	/// Provides convenience methods for initializing and showing dialogs
	/// </summary>
	public interface ISimpleDialogHelper
	{
		int AutoDismissSeconds { get; set; }
		int AutoDismissButtonIndex { get; set; }
		void UpdateButtonsAndLabels();
		/// <summary>
		/// In SimpleDialogHelper this blocks until the dialog is dismissed, then closes it and any
		/// shaded background, logging errors instead of throwing.
		/// </summary>
		void ShowDialog();
		int ButtonPressed { get; set; }
		void CloseDialog();

		#region Database Key Properties

		/// <summary>
		/// Write-only, unlike the other key properties.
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
