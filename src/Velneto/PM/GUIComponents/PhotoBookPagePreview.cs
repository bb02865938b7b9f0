namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The two facing pages of a duplex photo book on the classic screens (FormFinishPhotoBook): the XL screens'
    /// control (PhotoBookPagePreviewXL), whose cells the classic screens take as their own cells.
    /// </summary>
    public class PhotoBookPagePreview : PhotoBookPagePreviewXL
    {
        public new CompositionCell CompositionCellLeft
        {
            get { return base.CompositionCellLeft; }
            set { base.CompositionCellLeft = (CompositionCellXL)value; }
        }

        public new CompositionCell CompositionCellRight
        {
            get { return base.CompositionCellRight; }
            set { base.CompositionCellRight = (CompositionCellXL)value; }
        }
    }
}
