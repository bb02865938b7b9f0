namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The quick book arrange view's contract with its controller: the photo book arrange view's
    /// (FormArrangeRuckZuckPhotobook) and what a quick book adds (a duplex book, its title text).
    /// The view that shows it is FormArrangeQuickBookXL.
    /// </summary>
    public static class FormArrangeQuickBook
    {
        public interface IController : FormArrangeRuckZuckPhotobook.IController
        {
            bool BookIsDuplex { get; }
            void AddTitleText();
            void InitializeEditFlags(int pageIndex);
        }
    }
}
