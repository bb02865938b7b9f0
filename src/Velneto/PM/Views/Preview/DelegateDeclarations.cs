/*
 * Declares three parameterless delegate types that return nothing.
 */
namespace Velneto.PM.Views.Preview
{
    public delegate void ShowWaitDialogHandler();

    public delegate void CloseWaitDialogHandler();

	public delegate void ShowScanDialogHandler();

}
