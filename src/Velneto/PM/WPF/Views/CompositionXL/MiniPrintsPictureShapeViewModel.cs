namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A picture shape choice of the mini prints composition as its page hands it to the controller (PictureShapeTapped).
    /// The screens only hand it on; it gets members when a caller uses them.
    /// </summary>
    public class MiniPrintsPictureShapeViewModel
    {
    }
}
