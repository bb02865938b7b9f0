namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The on-screen keyboard of the XL screens that types into whatever holds the keyboard focus: the
	/// KeyboardEmulator hosting the XL keyboard control of the kiosk's language.
	/// </summary>
	public class KeyboardEmulatorXL : KeyboardEmulator
	{
		public KeyboardEmulatorXL()
			: base(KeyboardControlHelperXL.GetKeyboardControl())
		{
		}
	}
}
