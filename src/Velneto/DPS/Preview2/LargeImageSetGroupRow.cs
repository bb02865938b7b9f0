/*
 * Serves as one group's header row and as the scroller's source of that group's image cells and
 * thumbnails. GetControl builds a cell for a picture index and stores the cells of real pictures
 * in _cells. The IProvideIRenderables members then give each cell one renderable and a size limit,
 * and ImageReady puts the finished image on the cell on the UI thread. DoneWithControl and
 * RemoveImageCell unhook and dispose the stored cells. Expand and Select All change state or raise
 * events carrying the group's identifier, and the selected count is set from outside.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// One group of the large image set (a folder or a date of the pictures): its header row in the image scroller
    /// (the group's name, how many of its pictures are selected, Select All and the button that expands it) and the
    /// image cells of its pictures, which the scroller asks for row by row while the group is expanded.
    /// </summary>
    public class LargeImageSetGroupRow : KioskUserControlBase, LargeImageSetForm.GroupBoxController,
        IProvideScrollingControls, IProvideIRenderables
    {
        private TransparentLabel _labelGroupName;
        private TransparentLabel _labelSelectedCount;
        private ImageButton _btnSelectAll;
        private ImageButton _btnExpand;

        /// <summary>
        /// Indexed like the cells; each source is expected to be an IRenderable, and
        /// ImageRenderable gives null for one that isn't.
        /// </summary>
        private readonly ArrayList _sources;
        /// <summary>
        /// One slot per source, filled only by GetControl for a real picture and cleared by
        /// RemoveImageCell, so a slot is null while its cell isn't built.
        /// </summary>
        private readonly LargeImageSetImageCell[] _cells;
        private readonly int _identifier;
        private bool _expanded;
        private int _numImagesSelected;
        private NumThumbnailMode _thumbnailsPerPage = NumThumbnailMode.Thumbnail24;

        public event SelectAllHandler SelectAllClick;
        public event ExpandGroupHandler ExpandGroupClick;

        public LargeImageSetGroupRow(ArrayList sources, int identifier, string groupName)
        {
            // A null list becomes empty, so NumImagesTotal is 0 and no cell is ever stored.
            _sources = sources == null ? new ArrayList() : sources;
            _cells = new LargeImageSetImageCell[_sources.Count];
            _identifier = identifier;
            InitializeComponent();
            _labelGroupName.Text = groupName;
            // Set through the property so the label reads "0 / total" from the start.
            NumImagesSelected = 0;
        }

        private void InitializeComponent()
        {
            _labelGroupName = new TransparentLabel();
            _labelSelectedCount = new TransparentLabel();
            _btnSelectAll = new ImageButton();
            _btnExpand = new ImageButton();
            SuspendLayout();

            _labelGroupName.Location = new Point(70, 8);
            _labelGroupName.Size = new Size(480, 29);
            _labelGroupName.Name = "_labelGroupName";
            _labelGroupName.TextColorKey = "Text.Value";
            _labelGroupName.UseMnemonic = false;

            _labelSelectedCount.Location = new Point(560, 8);
            _labelSelectedCount.Size = new Size(120, 29);
            _labelSelectedCount.Name = "_labelSelectedCount";
            _labelSelectedCount.TextColorKey = "Text.Value";
            _labelSelectedCount.TextAlign = ContentAlignment.MiddleCenter;

            _btnExpand.DatabaseKey = "FormLargeImageSet.Expand";
            _btnExpand.Location = new Point(8, 0);
            _btnExpand.Size = new Size(48, 44);
            _btnExpand.Name = "_btnExpand";
            _btnExpand.Click += new EventHandler(_btnExpand_Click);

            _btnSelectAll.DatabaseKey = "FormPreview.SelectAll";
            _btnSelectAll.Location = new Point(740, 0);
            _btnSelectAll.Size = new Size(48, 44);
            _btnSelectAll.Name = "_btnSelectAll";
            _btnSelectAll.Click += new EventHandler(_btnSelectAll_Click);

            Controls.Add(_labelGroupName);
            Controls.Add(_labelSelectedCount);
            Controls.Add(_btnExpand);
            Controls.Add(_btnSelectAll);
            Name = "LargeImageSetGroupRow";
            Size = new Size(800, 44);
            ResumeLayout(false);
        }

        #region Group
        public int Identifier
        {
            get { return _identifier; }
        }

        public int NumImagesTotal
        {
            get { return _sources.Count; }
        }

        public int NumImagesSelected
        {
            get { return _numImagesSelected; }
            set
            {
                _numImagesSelected = value;
                // For example, 3 selected of 12 shows "3 / 12"; the value isn't checked against
                // the total.
                _labelSelectedCount.Text = _numImagesSelected + " / " + NumImagesTotal;
            }
        }

        /// <summary>
        /// Whether the group's pictures are shown below its row.
        /// </summary>
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                _btnExpand.DatabaseKey = _expanded ? "FormLargeImageSet.Collapse" : "FormLargeImageSet.Expand";
            }
        }

        /// <summary>
        /// How many thumbnails a page shows: 24 small cells (six a row) or 6 larger ones (three a row).
        /// </summary>
        public NumThumbnailMode ThumbnailsPerPage
        {
            get { return _thumbnailsPerPage; }
            set { _thumbnailsPerPage = value; }
        }

        /// <summary>
        /// Handles a touch of one of the group's image cells (the cell is the sender, its tag "group-image").
        /// </summary>
        public EventHandler TNClickEventHandler { get; set; }

        /// <summary>
        /// Tells whether a cell's picture is accepted and names it.
        /// </summary>
        public IProvideTNDetails TNDetailsProvider { get; set; }

        public LargeImageSetImageCell GetImageCell(int index)
        {
            // Out-of-range indices give null instead of throwing, and RemoveImageCell relies on
            // this to ignore them.
            if (index < 0 || index >= _cells.Length)
                return null;
            return _cells[index];
        }

        public void RemoveImageCell(int index)
        {
            LargeImageSetImageCell cell = GetImageCell(index);
            if (cell == null)
                return;
            // The slot is cleared before disposal, so GetImageCell no longer returns the disposed
            // cell.
            _cells[index] = null;
            cell.ImageCellTouched -= TNClickEventHandler;
            cell.Dispose();
        }

        private void _btnExpand_Click(object sender, EventArgs e)
        {
            // The state flips before the event is raised, so handlers already see the new Expanded
            // value.
            Expanded = !Expanded;
            if (ExpandGroupClick != null)
                ExpandGroupClick(_identifier);
        }

        private void _btnSelectAll_Click(object sender, EventArgs e)
        {
            if (SelectAllClick != null)
                SelectAllClick(_identifier);
        }
        #endregion

        #region IProvideScrollingControls Members
        /// <summary>
        /// The image cell of picture controlnum of the group (-1: a sample cell of the current size).
        /// </summary>
        public Control GetControl(int controlnum)
        {
            // A new cell is built on each call, sized by the thumbnail mode in force at that
            // moment.
            LargeImageSetImageCell cell = new LargeImageSetImageCell();
            if (_thumbnailsPerPage == NumThumbnailMode.Thumbnail6)
            {
                cell.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell6.SelectedAcceptedBackground";
                cell.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell6.SelectedRejectedBackground";
                cell.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell6.DeselectedAcceptedBackground";
                cell.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell6.DeselectedRejectedBackground";
                cell.Size = new Size(208, 236);
            }
            else
            {
                cell.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
                cell.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
                cell.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
                cell.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
                cell.Size = new Size(124, 142);
                cell.SetImaViewerRegion(new Point(9, 26), new Size(106, 90));
            }
            // A negative number asks only for a sample to measure, so it is never indexed, tagged
            // or stored.
            if (controlnum < 0)
                return cell;

            cell.CellIndex = controlnum;
            // For example, 14 pictures at six a row fill 3 rows, so numbers 14 to 17 come here as
            // hidden filler cells that are not stored.
            if (controlnum >= _sources.Count)
            {
                // the rest of the group's last row
                cell.Selectable = false;
                cell.PictureVisible = false;
                cell.Visible = false;
                return cell;
            }

            // For example, group 3, picture 5 gives the tag "3-5".
            cell.Tag = _identifier + "-" + controlnum;
            if (TNDetailsProvider != null)
            {
                cell.Accepted = TNDetailsProvider.CellAccepted(_identifier, controlnum);
                cell.TextIdentifier = TNDetailsProvider.TextIdentifier(_identifier, controlnum);
            }
            if (TNClickEventHandler != null)
                cell.ImageCellTouched += TNClickEventHandler;
            // Stored so DoneWithControl can recognise the cell and RemoveImageCell can unhook and
            // dispose it.
            _cells[controlnum] = cell;
            return cell;
        }

        public void DoneWithControl(Control control, int controlnum)
        {
            // Only the exact cell stored for that index goes through RemoveImageCell; sample,
            // filler and other controls are disposed directly, and the row itself never is.
            if (controlnum >= 0 && controlnum < _cells.Length && _cells[controlnum] == control)
            {
                RemoveImageCell(controlnum);
                return;
            }
            if (control != null && control != this)
                control.Dispose();
        }
        #endregion

        #region IProvideIRenderables Members
        public int NumberofRenders(Control control, int controlnum)
        {
            // The row itself, sample cells and filler cells get no image, and each real picture
            // gets exactly one.
            if (control == this || controlnum < 0 || controlnum >= _sources.Count)
                return 0;
            return 1;
        }

        public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            if (controlnum < 0 || controlnum >= _sources.Count)
                return null;
            return _sources[controlnum] as IRenderable;
        }

        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            // Matches the cell sizes set in GetControl: 190 for the large cells, 106 for the small
            // ones' 106x90 viewer region.
            return _thumbnailsPerPage == NumThumbnailMode.Thumbnail6 ? 190 : 106;
        }

        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            if (InvokeRequired)
            {
                // The image may arrive off the UI thread, so the same call is re-posted to the
                // control's thread and this one returns.
                BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
                return;
            }
            LargeImageSetImageCell cell = control as LargeImageSetImageCell;
            // A cell disposed in the meantime is skipped, and the late image is dropped.
            if (cell != null && !cell.IsDisposed)
                cell.Picture = img;
        }
        #endregion
    }
}
