namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The image cell of the classic cover and title page screens' picture scroller: the plain image cell, whose
    /// pictures the customer drags onto the page.
    /// </summary>
    public class TNScrollImageCell : ImageCellSimpleXL
    {
    }

    /// <summary>
    /// The image cell of the edit screens' picture and background scrollers (more pictures, change background): the
    /// plain image cell, whose background picture is named by its graphics key.
    /// </summary>
    public class TNScrollImageCellSimple : ImageCellSimpleXL
    {
        /// <summary>The graphics key of the cell's background picture.</summary>
        public string setImageBoxBackground
        {
            get { return RegularBackgroundDatabaseKey; }
            set { RegularBackgroundDatabaseKey = value; }
        }

        /// <summary>The picture viewer fills the scroller's small cell (the XL cell lays it out for 180x203).</summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            imaViewer.Bounds = ClientRectangle;
        }

        /// <summary>A press on the cell's picture or background is the cell's own MouseDown too: the panels drag from it.</summary>
        public TNScrollImageCellSimple()
        {
            foreach (System.Windows.Forms.Control part in Controls)
                part.MouseDown += (sender, e) => OnMouseDown(e);
        }
    }
}
