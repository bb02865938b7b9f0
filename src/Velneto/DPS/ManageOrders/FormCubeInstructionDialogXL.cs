namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// The cube paper instructions of the XL active queue (FormManageActiveOrdersXL): the classic dialog's message, counts
	/// and instruction movie (FormCubeInstructionDialog), shown over the XL screens.
	/// </summary>
	public class FormCubeInstructionDialogXL : FormCubeInstructionDialog
	{
	}
}
