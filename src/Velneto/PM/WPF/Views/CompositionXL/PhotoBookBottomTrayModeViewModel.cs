namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A mode button of the photo book composition's bottom tray (its pages or the pictures): tapping it hands it to
    /// the controller (FormPhotoBookCompositionXL.IController.BottomTrayModeTapped).
    /// </summary>
    public class PhotoBookBottomTrayModeViewModel
    {
        private readonly PhotoBookBottomTrayMode _mode;

        public PhotoBookBottomTrayModeViewModel(PhotoBookBottomTrayMode mode)
        {
            _mode = mode;
        }

        public PhotoBookBottomTrayMode Mode
        {
            get { return _mode; }
        }
    }
}
