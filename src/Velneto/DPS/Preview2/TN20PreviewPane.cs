/*
 * Builds a preview pane of twenty LabImageCells, which the designer code lays out in a grid of 5
 * columns by 4 rows. Each cell is 124x142, with columns 127 px apart (x 3 to 511) and rows 144 px
 * apart (y 2 to 434). The constructor lists the cells in numeric order and sets the product label
 * and viewer layout, visibility flags and shared touch handlers on each. The background keys stay
 * as the designer set them.
 */
namespace Velneto.DPS.Preview2
{
    public class TN20PreviewPane : TNBasePreviewPane
    {
        public TN20PreviewPane()
        {
            InitializeComponent();

            // The cells are listed in numeric order, unlike the designer's creation order, because
            // list position sets CellIndex. For example, labImageCell7 is at position 6, so it
            // gets CellIndex 6 and sits at (130, 146), row 1, column 1 counting from zero.
            _tncells = new System.Collections.Generic.List<LabImageCell>() 
            { labImageCell1 , labImageCell2, labImageCell3, labImageCell4, labImageCell5, 
              labImageCell6, labImageCell7, labImageCell8, labImageCell9, labImageCell10,
              labImageCell11 , labImageCell12, labImageCell13, labImageCell14, labImageCell15, 
              labImageCell16, labImageCell17, labImageCell18, labImageCell19, labImageCell20 };

            for (int index = 0; index < _tncells.Count; index++)
            {
                LabImageCell labImageCell = _tncells[index];

                labImageCell.controlProductLabel.Location = new System.Drawing.Point(1, 112);
                labImageCell.controlProductLabel.Size = new System.Drawing.Size(121, 30);
                labImageCell.controlProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cpcProduct;
                labImageCell.SetImaViewerRegion(new System.Drawing.Point(9, 26), new System.Drawing.Size(106, 90));
               
                labImageCell.CellIndex = index;
                // This is set to false here, while the single-cell pane sets it true and also lays
                // out the value labels. This loop gives those labels no layout.
                labImageCell.IsCMYDVisible = false;
                labImageCell.IsProductVisible = true;
                labImageCell.PictureVisible = true;
                labImageCell.Selectable = true;

                labImageCell.ResetImaViewerImage();

                // All twenty cells share these two handlers, so only the sender identifies which
                // cell was touched.
                labImageCell.ImageCellTouched += new System.EventHandler(labImageCell_ImageCellTouched);
                labImageCell.ExplodedViewerTouched += new System.EventHandler(labImageCell_ExplodedViewerTouched);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labImageCell1 = new LabImageCell();
            this.labImageCell2 = new LabImageCell();
            this.labImageCell3 = new LabImageCell();
            this.labImageCell4 = new LabImageCell();
            this.labImageCell5 = new LabImageCell();
            this.labImageCell10 = new LabImageCell();
            this.labImageCell9 = new LabImageCell();
            this.labImageCell8 = new LabImageCell();
            this.labImageCell7 = new LabImageCell();
            this.labImageCell6 = new LabImageCell();
            this.labImageCell15 = new LabImageCell();
            this.labImageCell14 = new LabImageCell();
            this.labImageCell13 = new LabImageCell();
            this.labImageCell12 = new LabImageCell();
            this.labImageCell11 = new LabImageCell();
            this.labImageCell20 = new LabImageCell();
            this.labImageCell19 = new LabImageCell();
            this.labImageCell18 = new LabImageCell();
            this.labImageCell17 = new LabImageCell();
            this.labImageCell16 = new LabImageCell();
            this.SuspendLayout();
            // 
            // labImageCell1
            // 
            this.labImageCell1.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell1.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell1.IdentifierForControl = "LabImageCell";
            this.labImageCell1.LocalizedCoordsLanguage = "";
            this.labImageCell1.Location = new System.Drawing.Point(3, 2);
            this.labImageCell1.Name = "labImageCell1";
            this.labImageCell1.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell1.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell1.Size = new System.Drawing.Size(124, 142);
            this.labImageCell1.StaticContentControl = false;
            this.labImageCell1.TabIndex = 1;
            // 
            // labImageCell2
            // 
            this.labImageCell2.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell2.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell2.IdentifierForControl = "LabImageCell";
            this.labImageCell2.LocalizedCoordsLanguage = "";
            this.labImageCell2.Location = new System.Drawing.Point(130, 2);
            this.labImageCell2.Name = "labImageCell2";
            this.labImageCell2.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell2.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell2.Size = new System.Drawing.Size(124, 142);
            this.labImageCell2.StaticContentControl = false;
            this.labImageCell2.TabIndex = 2;
            // 
            // labImageCell3
            // 
            this.labImageCell3.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell3.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell3.IdentifierForControl = "LabImageCell";
            this.labImageCell3.LocalizedCoordsLanguage = "";
            this.labImageCell3.Location = new System.Drawing.Point(257, 2);
            this.labImageCell3.Name = "labImageCell3";
            this.labImageCell3.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell3.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell3.Size = new System.Drawing.Size(124, 142);
            this.labImageCell3.StaticContentControl = false;
            this.labImageCell3.TabIndex = 3;
            // 
            // labImageCell4
            // 
            this.labImageCell4.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell4.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell4.IdentifierForControl = "LabImageCell";
            this.labImageCell4.LocalizedCoordsLanguage = "";
            this.labImageCell4.Location = new System.Drawing.Point(384, 2);
            this.labImageCell4.Name = "labImageCell4";
            this.labImageCell4.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell4.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell4.Size = new System.Drawing.Size(124, 142);
            this.labImageCell4.StaticContentControl = false;
            this.labImageCell4.TabIndex = 4;
            // 
            // labImageCell5
            // 
            this.labImageCell5.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell5.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell5.IdentifierForControl = "LabImageCell";
            this.labImageCell5.LocalizedCoordsLanguage = "";
            this.labImageCell5.Location = new System.Drawing.Point(511, 2);
            this.labImageCell5.Name = "labImageCell5";
            this.labImageCell5.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell5.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell5.Size = new System.Drawing.Size(124, 142);
            this.labImageCell5.StaticContentControl = false;
            this.labImageCell5.TabIndex = 5;
            // 
            // labImageCell10
            // 
            this.labImageCell10.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell10.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell10.IdentifierForControl = "LabImageCell";
            this.labImageCell10.LocalizedCoordsLanguage = "";
            this.labImageCell10.Location = new System.Drawing.Point(511, 146);
            this.labImageCell10.Name = "labImageCell10";
            this.labImageCell10.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell10.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell10.Size = new System.Drawing.Size(124, 142);
            this.labImageCell10.StaticContentControl = false;
            this.labImageCell10.TabIndex = 10;
            // 
            // labImageCell9
            // 
            this.labImageCell9.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell9.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell9.IdentifierForControl = "LabImageCell";
            this.labImageCell9.LocalizedCoordsLanguage = "";
            this.labImageCell9.Location = new System.Drawing.Point(384, 146);
            this.labImageCell9.Name = "labImageCell9";
            this.labImageCell9.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell9.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell9.Size = new System.Drawing.Size(124, 142);
            this.labImageCell9.StaticContentControl = false;
            this.labImageCell9.TabIndex = 9;
            // 
            // labImageCell8
            // 
            this.labImageCell8.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell8.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell8.IdentifierForControl = "LabImageCell";
            this.labImageCell8.LocalizedCoordsLanguage = "";
            this.labImageCell8.Location = new System.Drawing.Point(257, 146);
            this.labImageCell8.Name = "labImageCell8";
            this.labImageCell8.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell8.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell8.Size = new System.Drawing.Size(124, 142);
            this.labImageCell8.StaticContentControl = false;
            this.labImageCell8.TabIndex = 8;
            // 
            // labImageCell7
            // 
            this.labImageCell7.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell7.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell7.IdentifierForControl = "LabImageCell";
            this.labImageCell7.LocalizedCoordsLanguage = "";
            this.labImageCell7.Location = new System.Drawing.Point(130, 146);
            this.labImageCell7.Name = "labImageCell7";
            this.labImageCell7.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell7.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell7.Size = new System.Drawing.Size(124, 142);
            this.labImageCell7.StaticContentControl = false;
            this.labImageCell7.TabIndex = 7;
            // 
            // labImageCell6
            // 
            this.labImageCell6.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell6.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell6.IdentifierForControl = "LabImageCell";
            this.labImageCell6.LocalizedCoordsLanguage = "";
            this.labImageCell6.Location = new System.Drawing.Point(3, 146);
            this.labImageCell6.Name = "labImageCell6";
            this.labImageCell6.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell6.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell6.Size = new System.Drawing.Size(124, 142);
            this.labImageCell6.StaticContentControl = false;
            this.labImageCell6.TabIndex = 6;
            // 
            // labImageCell15
            // 
            this.labImageCell15.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell15.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell15.IdentifierForControl = "LabImageCell";
            this.labImageCell15.LocalizedCoordsLanguage = "";
            this.labImageCell15.Location = new System.Drawing.Point(511, 290);
            this.labImageCell15.Name = "labImageCell15";
            this.labImageCell15.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell15.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell15.Size = new System.Drawing.Size(124, 142);
            this.labImageCell15.StaticContentControl = false;
            this.labImageCell15.TabIndex = 15;
            // 
            // labImageCell14
            // 
            this.labImageCell14.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell14.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell14.IdentifierForControl = "LabImageCell";
            this.labImageCell14.LocalizedCoordsLanguage = "";
            this.labImageCell14.Location = new System.Drawing.Point(384, 290);
            this.labImageCell14.Name = "labImageCell14";
            this.labImageCell14.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell14.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell14.Size = new System.Drawing.Size(124, 142);
            this.labImageCell14.StaticContentControl = false;
            this.labImageCell14.TabIndex = 14;
            // 
            // labImageCell13
            // 
            this.labImageCell13.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell13.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell13.IdentifierForControl = "LabImageCell";
            this.labImageCell13.LocalizedCoordsLanguage = "";
            this.labImageCell13.Location = new System.Drawing.Point(257, 290);
            this.labImageCell13.Name = "labImageCell13";
            this.labImageCell13.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell13.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell13.Size = new System.Drawing.Size(124, 142);
            this.labImageCell13.StaticContentControl = false;
            this.labImageCell13.TabIndex = 13;
            // 
            // labImageCell12
            // 
            this.labImageCell12.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell12.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell12.IdentifierForControl = "LabImageCell";
            this.labImageCell12.LocalizedCoordsLanguage = "";
            this.labImageCell12.Location = new System.Drawing.Point(130, 290);
            this.labImageCell12.Name = "labImageCell12";
            this.labImageCell12.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell12.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell12.Size = new System.Drawing.Size(124, 142);
            this.labImageCell12.StaticContentControl = false;
            this.labImageCell12.TabIndex = 12;
            // 
            // labImageCell11
            // 
            this.labImageCell11.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell11.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell11.IdentifierForControl = "LabImageCell";
            this.labImageCell11.LocalizedCoordsLanguage = "";
            this.labImageCell11.Location = new System.Drawing.Point(3, 290);
            this.labImageCell11.Name = "labImageCell11";
            this.labImageCell11.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell11.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell11.Size = new System.Drawing.Size(124, 142);
            this.labImageCell11.StaticContentControl = false;
            this.labImageCell11.TabIndex = 11;
            // 
            // labImageCell20
            // 
            this.labImageCell20.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell20.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell20.IdentifierForControl = "LabImageCell";
            this.labImageCell20.LocalizedCoordsLanguage = "";
            this.labImageCell20.Location = new System.Drawing.Point(511, 434);
            this.labImageCell20.Name = "labImageCell20";
            this.labImageCell20.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell20.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell20.Size = new System.Drawing.Size(124, 142);
            this.labImageCell20.StaticContentControl = false;
            this.labImageCell20.TabIndex = 20;
            // 
            // labImageCell19
            // 
            this.labImageCell19.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell19.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell19.IdentifierForControl = "LabImageCell";
            this.labImageCell19.LocalizedCoordsLanguage = "";
            this.labImageCell19.Location = new System.Drawing.Point(384, 434);
            this.labImageCell19.Name = "labImageCell19";
            this.labImageCell19.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell19.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell19.Size = new System.Drawing.Size(124, 142);
            this.labImageCell19.StaticContentControl = false;
            this.labImageCell19.TabIndex = 19;
            // 
            // labImageCell18
            // 
            this.labImageCell18.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell18.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell18.IdentifierForControl = "LabImageCell";
            this.labImageCell18.LocalizedCoordsLanguage = "";
            this.labImageCell18.Location = new System.Drawing.Point(257, 434);
            this.labImageCell18.Name = "labImageCell18";
            this.labImageCell18.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell18.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell18.Size = new System.Drawing.Size(124, 142);
            this.labImageCell18.StaticContentControl = false;
            this.labImageCell18.TabIndex = 18;
            // 
            // labImageCell17
            // 
            this.labImageCell17.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell17.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell17.IdentifierForControl = "LabImageCell";
            this.labImageCell17.LocalizedCoordsLanguage = "";
            this.labImageCell17.Location = new System.Drawing.Point(130, 434);
            this.labImageCell17.Name = "labImageCell17";
            this.labImageCell17.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell17.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell17.Size = new System.Drawing.Size(124, 142);
            this.labImageCell17.StaticContentControl = false;
            this.labImageCell17.TabIndex = 17;
            // 
            // labImageCell16
            // 
            this.labImageCell16.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.DeselectedAcceptedBackground";
            this.labImageCell16.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell20.DeselectedRejectedBackground";
            this.labImageCell16.IdentifierForControl = "LabImageCell";
            this.labImageCell16.LocalizedCoordsLanguage = "";
            this.labImageCell16.Location = new System.Drawing.Point(3, 434);
            this.labImageCell16.Name = "labImageCell16";
            this.labImageCell16.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell20.SelectedAcceptedBackground";
            this.labImageCell16.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell20.SelectedRejectedBackground";
            this.labImageCell16.Size = new System.Drawing.Size(124, 142);
            this.labImageCell16.StaticContentControl = false;
            this.labImageCell16.TabIndex = 16;
            // 
            // TN20PreviewPane
            // 
            this.Controls.Add(this.labImageCell20);
            this.Controls.Add(this.labImageCell19);
            this.Controls.Add(this.labImageCell18);
            this.Controls.Add(this.labImageCell17);
            this.Controls.Add(this.labImageCell16);
            this.Controls.Add(this.labImageCell15);
            this.Controls.Add(this.labImageCell14);
            this.Controls.Add(this.labImageCell13);
            this.Controls.Add(this.labImageCell12);
            this.Controls.Add(this.labImageCell11);
            this.Controls.Add(this.labImageCell10);
            this.Controls.Add(this.labImageCell9);
            this.Controls.Add(this.labImageCell8);
            this.Controls.Add(this.labImageCell7);
            this.Controls.Add(this.labImageCell6);
            this.Controls.Add(this.labImageCell5);
            this.Controls.Add(this.labImageCell4);
            this.Controls.Add(this.labImageCell3);
            this.Controls.Add(this.labImageCell2);
            this.Controls.Add(this.labImageCell1);
            this.Name = "TN20PreviewPane";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private LabImageCell labImageCell1;
        private LabImageCell labImageCell2;
        private LabImageCell labImageCell3;
        private LabImageCell labImageCell4;
        private LabImageCell labImageCell5;
        private LabImageCell labImageCell10;
        private LabImageCell labImageCell9;
        private LabImageCell labImageCell8;
        private LabImageCell labImageCell7;
        private LabImageCell labImageCell6;
        private LabImageCell labImageCell15;
        private LabImageCell labImageCell14;
        private LabImageCell labImageCell13;
        private LabImageCell labImageCell12;
        private LabImageCell labImageCell11;
        private LabImageCell labImageCell20;
        private LabImageCell labImageCell19;
        private LabImageCell labImageCell18;
        private LabImageCell labImageCell17;
        private LabImageCell labImageCell16;
    }    
}
