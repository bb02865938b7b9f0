using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Preview
{
    public class FormBatchSelectTN1XL : FormBatchSelectTN8XL
    {
        private System.ComponentModel.Container components;

        public FormBatchSelectTN1XL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Required by the Windows Form Designer
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        ///
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            this.Text = "FormBatchSelectTN1";
        }
        #endregion

        /// <summary>
        /// The view has been actiated so show its controls.
        /// </summary>
        /// <remarks>
        /// One image cell onscreen with image, edits&enlargements button, qty, and checkbox
        /// </remarks>
        public override void KioskViewActivated()
        {
            ((TN1ImageCellXL)ImageCell[0]).HidePicture();
            base.KioskViewActivated();
        }

        /// <summary>
        /// What is the maximum image dimension of the preview images.
        /// </summary>
        protected override int MaximumImageDimension
        {
            get { return 720; }
        }

        protected override int ImageCellCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The position in the panel array where the Bottom row of the panel begins it's panel arrays.
        /// </summary>
        protected override int BottomRowStartsAt
        {
            get { return 999; }
        }

        /// <summary>
        /// Initialize the cell for viewing
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="index"></param>
        protected override void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TN1ImageCellXL tn1ImageCellXL = (TN1ImageCellXL)cell;

            tn1ImageCellXL.EditsButtonVisible = _editsButtonVisible;
            tn1ImageCellXL.EditsButtonDatabaseKey = "TN8ImageCellXL.EditsEnlargements";
            tn1ImageCellXL.EditsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
            tn1ImageCellXL.QuantityTextFieldDatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            tn1ImageCellXL.RegularBackgroundDatabaseKey = "TN1ImageCell.RegularBackground";
            tn1ImageCellXL.SelectionIconNotSelectedDatabaseKey = "TN1ImageCellXL.UnSelectedIcon";
            tn1ImageCellXL.SelectionIconSelectedDatabaseKey = "TN1ImageCellXL.SelectedIcon";
            tn1ImageCellXL.WarningGlyphDatabaseKey = "TN8ImageCellXL.WarningGlyph";
            tn1ImageCellXL.Name = "imageCell" + index.ToString();
        }

        /// <summary>
        /// Where should the cell be located based on it's row/column position in the panel array.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        protected override Point ImageCellLocation(int index, Control cell)
        {
            return new Point(126, 110);
        }

        /// <summary>
        /// Create an instance of the IBatchSelectionImageCell used by the derived classes
        /// </summary>
        /// <returns></returns>
        protected override IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TN1ImageCellXL();
        }

        /// <summary>
        /// Deal with edits button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void imageCell_EditsButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 c = sender as IBatchSelectionImageCell3;
            if (c != null && c.Quantity == 0)
            {
                c.Quantity = 1;
                imageCell_QuantityChanged(sender, e);
            }
            base.imageCell_EditsButtonClicked(sender, e);
        }

        /// <summary>
        /// Deal with rotation button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void imageCell_RotateButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 c = sender as IBatchSelectionImageCell3;
            if (c != null && c.Quantity == 0)
            {
                c.Quantity = 1;
                imageCell_QuantityChanged(sender, e);
            }
            base.imageCell_RotateButtonClicked(sender, e);
        }
    }
}
