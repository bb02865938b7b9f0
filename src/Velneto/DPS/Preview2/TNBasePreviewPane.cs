/*
 * Supplies the behaviour shared by thumbnail preview panes, whose derived classes fill _tncells in
 * their constructors and attach the two touch handlers. The page index and the cells-per-page
 * count together fix each cell's absolute index, which is recomputed whenever either one changes.
 * The visible-cell count hides trailing cells on a partly filled page. Cell touches become
 * ThumbnailClicked and ExplodedViewerClicked notifications that carry the absolute index, and
 * ReleaseConnections detaches the handlers again.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.DPS.Preview2 {


    public delegate void ThumbnailClickedHandler( int cellnum, int pagenum );
    public delegate void ExplodedClickedHandler( int cellnum );

    public interface IPreviewPane
    {
        ILabImageCell GetTN( int TNNum );

        int PageIndex { get; set; }

        int NumofVisibleCells { get; set; }
        int NumofCellsperPage { get; set; }

        bool IsCropBoxVisible { get; set; }
        Size ControlSize { get; set; }


        void ReleaseConnections();   //Gives it a chance to release the assets.

        event ThumbnailClickedHandler ThumbnailClicked;
        event ExplodedClickedHandler ExplodedViewerClicked;
    }

    public class TNBasePreviewPane : BorderPanel, IPreviewPane
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All three start at -1 until a caller assigns them.
        /// </summary>
        private int _pageindex = -1;    //Keeps track of which index this is for - starts at 0
        private int _viscells = -1;     //Keeps track of how many are visible
        private int _numcellsperpage = -1;   //Keeps track of how many cells are for each page

        /// <summary>
        /// A cell's position in this list is its slot i on the page; most members iterate or index
        /// it without a null check, so it must be assigned before they are used.
        /// </summary>
        protected List<LabImageCell> _tncells;

        protected TNBasePreviewPane()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An out-of-range number yields null instead of throwing; with six cells the valid range
        /// is 0 to 5.
        /// </summary>
        public ILabImageCell GetTN( int TNNum )
        {
            if( ( TNNum >= 0 ) && ( TNNum < _tncells.Count ) )
                return _tncells[TNNum];
            else
                return null;
        }

        public int PageIndex
        {
            get { return _pageindex; }
            set
            {
                _pageindex = value;
                RenumberCellIndexes();
            }
        }

        public int NumofVisibleCells
        {
            get { return _viscells; }
            set
            {
                _viscells = value;

                //If Required - Make them visible or not visible

                for( int i = 0; i < _tncells.Count; i++ )
                {
                    // For example, with six cells and value 4, cells 0-3 are shown and 4-5 hidden;
                    // any value at or above the count shows all, and zero or less hides all.
                    if( i < value ) //If Cell Is Is Visible Set To True else False
                        _tncells[i].Visible = true;
                    else
                        _tncells[i].Visible = false;
                }

            }
        }

        public int NumofCellsperPage
        {
            get { return _numcellsperpage; }
            set
            {
                _numcellsperpage = value;
                RenumberCellIndexes();
            }
        }

        private void RenumberCellIndexes()
        {
            // Example: with 6 cells per page on page 2, cells get indexes 12 to 17; if neither
            // value has been set yet, both -1 give 1 + i.
            for( int i = 0; i < _tncells.Count; i++ )
                _tncells[i].CellIndex = ( _numcellsperpage * _pageindex ) + i;
        }

        public bool IsCropBoxVisible
        {
            get
            {
                // The setter writes the same value to every cell, so the first cell's state stands
                // for all of them.
                if( _tncells != null )
                    return _tncells[0].IsCropVisible;
                else
                    return false;
            }
            set
            {
                for( int i = 0; i < _tncells.Count; i++ )
                    _tncells[i].IsCropVisible = value;
            }
        }

        public Size ControlSize
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        /// <summary>
        /// Detaches the handlers wired up by the derived constructor, so the cells no longer keep
        /// delegates that reference this pane.
        /// </summary>
        public virtual void ReleaseConnections()
        {
            for( int i = 0; i < _tncells.Count; i++ )
            {
                LabImageCell labImageCell = _tncells[i];
                labImageCell.ImageCellTouched -= labImageCell_ImageCellTouched;
                labImageCell.ExplodedViewerTouched -= labImageCell_ExplodedViewerTouched;
            }
        }

        public event ThumbnailClickedHandler ThumbnailClicked;
        public event ExplodedClickedHandler ExplodedViewerClicked;


        #region Events


        /// <summary>
        /// Nothing is raised when there is no subscriber or when the sender is not a LabImageCell;
        /// otherwise the absolute index and the current page are passed on.
        /// </summary>
        protected void labImageCell_ImageCellTouched( object sender, EventArgs e )
        {
            LabImageCell c = sender as LabImageCell;
            if( ( ThumbnailClicked != null ) && ( c != null ) )
                ThumbnailClicked.Invoke( c.CellIndex, _pageindex );
        }

        protected void labImageCell_ExplodedViewerTouched( object sender, EventArgs e )
        {
            LabImageCell c = sender as LabImageCell;
            // Unlike ThumbnailClicked, only the absolute cell index is passed, with no page
            // number.
            if( ( ExplodedViewerClicked != null ) && ( c != null ) )
                ExplodedViewerClicked.Invoke( c.CellIndex );
        }
        #endregion


        #region Disposal
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TNBasePreviewPane
            // 
            this.DatabaseKey = "FormPreview.ScrollerBackground";
            this.Name = "TNBasePreviewPane";
            this.Size = new System.Drawing.Size( 642, 580 );
            this.ResumeLayout( false );
        }

        #endregion
    }

}
