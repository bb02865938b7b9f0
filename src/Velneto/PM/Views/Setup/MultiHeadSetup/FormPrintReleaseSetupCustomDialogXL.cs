namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// The custom printer location dialog of the XL print release setup screen (FormPrintReleaseSetupXL): the print
	/// release setup's custom dialog, FormPrintReleaseSetupCustomDialog, which it shows as it is.
	/// </summary>
	public class FormPrintReleaseSetupCustomDialogXL : FormPrintReleaseSetupCustomDialog
	{
	}
}
