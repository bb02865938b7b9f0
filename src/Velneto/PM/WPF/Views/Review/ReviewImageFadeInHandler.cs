namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// A review controller tells its page that the product's review image is ready to fade in
    /// (CreativeContentReviewForm, FormReviewMultiPanelProductXL and their containers).
    /// </summary>
    public delegate void ReviewImageFadeInHandler();
}
