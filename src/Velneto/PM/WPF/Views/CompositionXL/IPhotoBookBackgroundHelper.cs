namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The background helper of the photo book composition (PhotoBookBackgroundHelper) as its form's controller
    /// offers it to the background tray. The tray asks it for the background interfaces it implements.
    /// </summary>
    public interface IPhotoBookBackgroundHelper
    {
    }
}
