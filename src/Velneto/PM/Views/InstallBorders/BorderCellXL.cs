namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// A border's cell on the XL border selection screens (SelectBordersFormBaseXL): the border cell
    /// (picture, name, languages, quantity buttons) at the XL screens' size.
    /// </summary>
    public class BorderCellXL : BorderCell
    {
    }
}
