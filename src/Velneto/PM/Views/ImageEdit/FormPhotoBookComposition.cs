using System.Drawing;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The photo book composition view's contract with its controller (FormPhotoBookCompositionController): the events
    /// by which the controller hands its page layouts and rendered pages to the view. The screens built on that controller
    /// (FormFinishPhotoBook, FormTitlePageComposition, FormCCovComposition) declare their own.
    /// </summary>
    public static class FormPhotoBookComposition
    {
        public delegate void PageLayoutProgressHandler(int percentComplete);
        public delegate void PageLayoutCompleteHandler();
        public delegate void PreviewPageReadyHandler(int pageIndex, Image page);

        public interface IController
        {
            event PageLayoutProgressHandler PageLayoutProgress;
            event PageLayoutCompleteHandler PageLayoutComplete;
            event PreviewPageReadyHandler PreviewPageReady;
            event PreviewPageReadyHandler ThumbnailPageReady;
        }
    }
}
