using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// CanPictureBatchSelectTN1 - Batch Select Form to handle Canvas and Picture Products
	/// We are using a new form for Canvas and Pictures. Mainly becasue
	/// the image cell use for canvas/pictures is different from Postcards/Slides.
	/// </summary>
	[CLSCompliant(false)]
	public class FormBatchSelectTN1 : FormBatchSelectTN6
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public FormBatchSelectTN1(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Text = "FormBatchSelectTN1";
		}
		#endregion

		public override void KioskViewActivated()
		{
			((TN1ImageCell)this.ImageCell[0]).HidePicture();
			
			base.KioskViewActivated();
		}

		#region Virtual Methods

		protected override int MaximumImageDimension { get { return 560; } }
		protected override int ImageCellCount { get { return 1; } }
		/// <summary>
		/// Only 1 image cell for Canvas/Pictures
		/// </summary>
		protected override int BottomRowStartsAt { get { return 999; } }

		protected override void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
		{
			TN1ImageCell imageCell = (TN1ImageCell) cell;
			imageCell.EditsButtonVisible = this._editsButtonVisible;
			imageCell.EditsButtonDatabaseKey = "TN6ImageCell.EditsEnlargements";
			imageCell.EditsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
			imageCell.QuantityTextFieldDatabaseKey = "TN6ImageCell.QuantityFieldBackground";
			imageCell.RegularBackgroundDatabaseKey = "TN1ImageCell.RegularBackground";
			imageCell.SelectionIconNotSelectedDatabaseKey = "TN1ImageCell.UnselectedIcon";
			imageCell.SelectionIconSelectedDatabaseKey = "TN1ImageCell.SelectedIcon";
			imageCell.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";

			imageCell.Name = "imageCell" + index.ToString();
		}

		protected override Point ImageCellLocation(int index, Control cell)
		{
			return new Point(53, 81);
		}

		protected override IBatchSelectionImageCell3 InstantiateImageCell()
		{
			return new TN1ImageCell();
		}

		protected override void imageCell_EditsButtonClicked(object sender, EventArgs e)
		{
			// Automatically select the cell we're dealing with
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null && cell.Quantity == 0)
			{
				cell.Quantity = 1; imageCell_QuantityChanged(sender, e);
			}
			base.imageCell_EditsButtonClicked (sender, e);
		}

		protected override void imageCell_RotateButtonClicked(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null && cell.Quantity == 0)
			{
				cell.Quantity = 1; imageCell_QuantityChanged(sender, e);
			}
			base.imageCell_RotateButtonClicked (sender, e);
		}
		#endregion

	}
}
