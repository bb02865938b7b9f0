/*
 * Turns the inherited image cell into a 133×143 collage cell by moving and resizing the inherited
 * child controls. It also routes mouse input on both image viewers, the full-size one and the
 * small one, to a MouseDown handler, and routes their Click and DoubleClick to the click handler.
 * Dispose undoes the event wiring.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

#endregion

namespace Velneto.PM.GUIComponents
{
    public class TNCollageCellXL : TN32ImageCellXL
    {
        public TNCollageCellXL()
        {
            // The cell and its background share one size, so the background covers the whole cell.
            Size = new Size(133, 143);
            imageBoxBackground.Size = new Size(133, 143);
            imaViewer.Location = new Point(16, 11);
            imaViewer.Size = new Size(110, 110);
            imageBoxWarning.Location = new Point(1, 104);
            transparentLabelID.Location = new Point(45, 8);
            imageButtonExtractVideo.Location = new Point(1, 75);
            // The video-time and product labels get the same position, size and small font, so
            // they fill the same strip near the bottom.
            transparentLabelVideoTime.Location = new Point(1, 120);
            transparentLabelVideoTime.Size = new Size(141, 19);
            transparentLabelVideoTime.TextFontCategory = TextCategory.Small;
            transparentLabelProduct.Location = new Point(1, 120);
            transparentLabelProduct.Size = new Size(141, 19);
            transparentLabelProduct.TextFontCategory = TextCategory.Small;
            imageBoxVideoGlyph.Location = new Point(38, 40);
            imaViewerSmall.Location = new Point(34, 20);

            // Removing imaViewer_Click as a MouseDown handler has no effect if it was never
            // attached.
            imaViewer.MouseDown -= new MouseEventHandler(imaViewer_Click);
            imaViewerSmall.MouseDown -= new MouseEventHandler(imaViewer_Click);
            imaViewer.MouseDown += new MouseEventHandler(imaViewer_MouseDown);
            imaViewerSmall.MouseDown += new MouseEventHandler(imaViewer_MouseDown);
            // Single and double clicks go to one handler.
            imaViewer.Click += new EventHandler(imaViewer_Click);
            imaViewer.DoubleClick += new EventHandler(imaViewer_Click);
            imaViewerSmall.Click += new EventHandler(imaViewer_Click);
            imaViewerSmall.DoubleClick += new EventHandler(imaViewer_Click);
            Name = "TNCollageCellXL";
        }

        protected override void Dispose(bool disposing)
        {
            // After base disposal, removes the six subscriptions the constructor added.
            base.Dispose(disposing);
            imaViewer.MouseDown -= new MouseEventHandler(imaViewer_MouseDown);
            imaViewerSmall.MouseDown -= new MouseEventHandler(imaViewer_MouseDown);
            imaViewerSmall.Click -= new System.EventHandler(imaViewer_Click);
            imaViewerSmall.DoubleClick -= new System.EventHandler(imaViewer_Click);
            imaViewer.Click -= new System.EventHandler(imaViewer_Click);
            imaViewer.DoubleClick -= new System.EventHandler(imaViewer_Click);
        }
    }
}
