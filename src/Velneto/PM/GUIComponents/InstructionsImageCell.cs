namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A picture cell of the classic scanner instruction screens (FormPrintScanInputDeviceInstructions,
	/// FormBatchScannerInput): frame number, picture, please-wait label and selection box of the
	/// instruction cell InstructionsImageCellXL; the classic screens size and place it.
	/// </summary>
	public class InstructionsImageCell : InstructionsImageCellXL
	{
	}
}
