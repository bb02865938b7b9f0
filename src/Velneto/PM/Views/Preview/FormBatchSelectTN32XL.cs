#region File Header

// Class: Velneto.PM.Views.Preview.FormBatchSelectTN32XL
// Derived From: FormBatchSelectTN8XL
// Interfaces:

#endregion

using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Custom form derived from FormBatchSelectTN8XL, which used 8 image cells in a grid. The
    /// grid is now 32 cells, so only need to customize a few as-desiged properties.
    /// </summary>
    public class FormBatchSelectTN32XL : FormBatchSelectTN8XL
    {
        private System.ComponentModel.Container components = null;

        public FormBatchSelectTN32XL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        public FormBatchSelectTN32XL()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(1920, 1080);
            this.Text = "FormBatchSelectTN32XL";
        }
        #endregion

        /// <summary>
        /// Overrides the base value with 138 for this 32-cell layout.
        /// </summary>
        protected override int MaximumImageDimension
        {
            get
            {
                return 138;
            }
        }

        protected override bool ExpandedTouchZeroesQuantity
        {
            get
            {
                return true;
            }
        }

        protected override int ImageCellCount
        {
            get
            {
                return 32;
            }
        }

        /// <summary>
        /// 999 is far above the highest cell index, which is 31 with 32 cells.
        /// </summary>
        protected override int BottomRowStartsAt
        {
            get
            {
                return 999;

            }
        }

        /// <summary>
        /// The cell must be a TN32ImageCellXL, as InstantiateImageCell creates. With any other type
        /// the `as` cast gives null and the first assignment throws. The selection icons reuse the
        /// TN8 cell's database keys, while the background and warning glyph use TN32 keys.
        /// </summary>
        protected override void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TN32ImageCellXL tnCell = cell as TN32ImageCellXL;
            tnCell.EditsButtonVisible = this._editsButtonVisible;
            tnCell.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            tnCell.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
            tnCell.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnselectedIcon";
            tnCell.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
            tnCell.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
            // Names run from "imageCell0" to "imageCell31".
            tnCell.Name = "imageCell" + index;
        }

        /// <summary>
        /// Writes the grid settings into the shared base fields on every call, then places cells
        /// row by row, 8 per row, so 32 cells make 4 rows. For example, with cells 100 wide and 120
        /// tall, index 10 is row 1, col 2: x = 8 + 2*103 = 214 and y = 106 + 1*123 = 229.
        /// </summary>
        protected override Point ImageCellLocation(int index, Control cell)
        {
            // Divide into a grid of 8 columns.
            _numCols = 8;
            _colGap = 3;
            _rowGap = 3;
            _startColGap = 8;
            _startRowGap = 106;

            int numCols = _numCols;

            int xDelta = _colGap + cell.Width;
            int yDelta = _rowGap + cell.Height;

            int row = index / numCols;
            int col = index % numCols;

            return new Point(_startColGap + (col * xDelta), _startRowGap + (row * yDelta));
        }

        protected override IBatchSelectionImageCell3 InstantiateImageCell()
        {
            TN32ImageCellXL cell = new TN32ImageCellXL();
            return cell;
        }
    }
}
