namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A page cell of the XL photo book screens (PhotoBookPagePreviewXL, FormFinishPhotoBookXL): the classic screens' cell.
    /// </summary>
    public class CompositionCellXL : CompositionCell
    {
    }
}
