namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// 	supports defines to implement render text over image bitmap
    /// </summary>
    public interface IRenderImageWithText
    {
        /// <summary>
        /// call to render text with image
        /// </summary>
        void RenderImageWithText();
    }
}
