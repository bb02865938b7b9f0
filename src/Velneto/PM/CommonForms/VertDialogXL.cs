namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// The dialog of up to three choices, one under the other, as the XL screens show it (127 FormBatchSelectTN8XL:
    /// the optimal images per page choices): VertDialog's choices and layout.
    /// </summary>
    public class VertDialogXL : VertDialog
    {
    }
}
