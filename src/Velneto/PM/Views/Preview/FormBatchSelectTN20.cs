/*
 * Sets up a twenty-cell batch selection form on top of the six-cell form. It overrides the base
 * form's virtual members to set the cell count, create the cell type, configure each cell's keys
 * and place each cell in a five-column grid. Cell setup casts each cell to TN20ImageCell, which is
 * the type InstantiateImageCell returns.
 */
using Velneto.PM.CommonForms;
using Velneto.PM.EnablerManagement;
using System;
using System.ComponentModel;
using System.Drawing;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Preview
{
    [System.CLSCompliant(false)]
    public class FormBatchSelectTN20 : FormBatchSelectTN6
    {
        private System.ComponentModel.Container components = null;

        public FormBatchSelectTN20() : base()
        {
            this.InitializeComponent();
        }

        public FormBatchSelectTN20( Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings ) : base( viewSettings )
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, then always lets the base
        /// form dispose.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( this.components != null )
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new Size( 300, 300 );
            this.Text = "FormBatchSelectTN20";
        }

        protected override bool ExpandedTouchZeroesQuantity
        {
            get { return true; }
        }

        protected override int ImageCellCount
        {
            get { return 20; }
        }

        /// <summary>
        /// 999 is above the highest cell index of 19, so no cell index ever reaches this start.
        /// </summary>
        protected override int BottomRowStartsAt
        {
            get { return 999; } // No bottom row..
        }

        /// <summary>
        /// The cast throws for any cell not created as TN20ImageCell; InstantiateImageCell below
        /// supplies that type.
        /// </summary>
        protected override void InitializeImageCell( IBatchSelectionImageCell3 cell, int index )
        {
            TN20ImageCell twentyCell = (TN20ImageCell) cell;
            twentyCell.EditsButtonVisible = this._editsButtonVisible;
            twentyCell.EditsButtonDatabaseKey = this.CellEditsAndEnlargementsButtonKey;
            // Background keys are one-based, so index 0 uses RegularBackground1 and index 19 uses
            // RegularBackground20, while the selection icons and warning glyph reuse the six-cell
            // keys.
            twentyCell.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground" + (index + 1);
            twentyCell.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            twentyCell.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            twentyCell.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            twentyCell.Name = "imageCell" + index;
        }

        protected override Point ImageCellLocation( int index, System.Windows.Forms.Control cell )
        {
            const int cellsPerRow = 5;
            const int vgap = 3;
            const int hgap = 3;
            int width = cell.Width + hgap;
            int height = cell.Height + vgap;
            // Index 7 gives row 1, column 2; for a 100 by 80 cell that places it at x = 56 + 2 *
            // 103 = 262, y = 83 + 1 * 83 = 166.
            int row = index / cellsPerRow;
            int column = index % cellsPerRow;

            int x = 56 + column * width;
            int y = 83 + row * height;
            return new Point( x, y );
        }

        protected override IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TN20ImageCell();
        }
    }
}
