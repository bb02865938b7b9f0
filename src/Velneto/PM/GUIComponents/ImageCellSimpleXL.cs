using System;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The plain XL image cell of the arrange and document screens: the TN32 cell (picture, selection box,
    /// warning glyph, edits button, video glyphs) that also tells the largest thumbnail it shows.
    /// </summary>
    public class ImageCellSimpleXL : TN32ImageCellXL
    {
        /// <summary>The largest side, in pixels, of the thumbnail the cell's picture viewer shows.</summary>
        public int MaxImageSize
        {
            get { return Math.Max(imaViewer.Width, imaViewer.Height); }
        }
    }
}
