namespace Velneto.DPS.ManageOrders
{
	/// <summary>The button of a two-button kiosk message box that was pressed (KioskMessageBox.ButtonPressed).</summary>
	public enum EnumButtonStates
	{
		Left = 0,
		Right = 1,
	}
}
