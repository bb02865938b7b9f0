/*
 * Declares how a clipboard entry is placed at a drop point, and how an image is looked up by
 * identifier.
 */
using System.Drawing;

namespace Velneto.PM.Views.ImageEdit
{
    public interface IEditPagePanelXL
    {
        /// <summary>
        /// Each add method returns a success flag and reports a page number through its out
        /// parameter.
        /// </summary>
        bool AddPictureToPageLargePreview(ClipboardEntry clipEntry, Point dropPoint, out int page);
        bool AddPictureToPageOnSmoothScroller(ClipboardEntry clipEntry, Point dropPoint, out int page);
        Image GetImageForId(string identifier);
    }
}
