/*
 * Builds a preview pane that holds a single LabImageCell. The designer code creates and places the
 * cell. The constructor then adds it to the inherited _tncells list and finishes its layout,
 * background keys, visibility flags and event wiring. InitializeComponent must run first, because
 * the loop reads labImageCell1, and a null field would throw on the first property access. Any
 * cell handling beyond setup goes through _tncells and the two touch handlers inherited from
 * TNBasePreviewPane.
 */
namespace Velneto.DPS.Preview2
{
    public class TN1PreviewPane : TNBasePreviewPane
    {
        public TN1PreviewPane()
        {
            InitializeComponent();

            // The list position becomes each cell's CellIndex below, so with one cell,
            // labImageCell1 gets index 0.
            _tncells = new System.Collections.Generic.List<LabImageCell>() { labImageCell1 };

            for (int index = 0; index < _tncells.Count; index++)
            {
                LabImageCell labImageCell = _tncells[index];

                // The five value labels form one column from x 7 to 38, left of the viewer region
                // that starts at x 42. Each label is 19 px high and sits 19 px below the last
                // (477, 496, 515, 534, 553), so they stack with no gap.
                labImageCell.LabelRed.Location = new System.Drawing.Point(7, 477);
                labImageCell.LabelRed.Size = new System.Drawing.Size(31, 19);
                labImageCell.LabelRed.Font = new System.Drawing.Font("Arial", 11.1f, System.Drawing.FontStyle.Bold);
                labImageCell.LabelGreen.Location = new System.Drawing.Point(7, 496);
                labImageCell.LabelGreen.Size = new System.Drawing.Size(31, 19);
                labImageCell.LabelGreen.Font = new System.Drawing.Font("Arial", 11.1f, System.Drawing.FontStyle.Bold);
                labImageCell.LabelBlue.Location = new System.Drawing.Point(7, 515);
                labImageCell.LabelBlue.Size = new System.Drawing.Size(31, 19);
                labImageCell.LabelBlue.Font = new System.Drawing.Font("Arial", 11.1f, System.Drawing.FontStyle.Bold);
                labImageCell.LabelDensity.Location = new System.Drawing.Point(7, 534);
                labImageCell.LabelDensity.Size = new System.Drawing.Size(31, 19);
                labImageCell.LabelDensity.Font = new System.Drawing.Font("Arial", 11.1f, System.Drawing.FontStyle.Bold);
                labImageCell.LabelContrast.Location = new System.Drawing.Point(7, 553);
                labImageCell.LabelContrast.Size = new System.Drawing.Size(31, 19);
                labImageCell.LabelContrast.Font = new System.Drawing.Font("Arial", 11.1f, System.Drawing.FontStyle.Bold);

                labImageCell.controlProductLabel.Location = new System.Drawing.Point(499, 546);
                labImageCell.controlProductLabel.Size = new System.Drawing.Size(135, 30);
                labImageCell.controlProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cpcProduct;
                
                labImageCell.SetImaViewerRegion(new System.Drawing.Point(42, 30), new System.Drawing.Size(552, 514));

                // These keys replace the null keys assigned in InitializeComponent. If this step
                // ran before that call, the designer's nulls would win.
                labImageCell.SelectedAndAcceptedBackgroundDatabaseKey   = "ImageCell1.SelectedAcceptedBackground";
                labImageCell.SelectedAndRejectedBackgroundDatabaseKey   = "ImageCell1.SelectedRejectedBackground";
                labImageCell.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell1.DeselectedAcceptedBackground";
                labImageCell.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell1.DeselectedRejectedBackground";

                labImageCell.CellIndex = index;
                labImageCell.IsCMYDVisible = true;
                labImageCell.IsProductVisible = true;
                labImageCell.PictureVisible = true;
                labImageCell.Selectable = true;

                labImageCell.ResetImaViewerImage();

                // Every cell uses the same two inherited handlers, so a handler can tell cells
                // apart only through its sender argument.
                labImageCell.ImageCellTouched       += new System.EventHandler(labImageCell_ImageCellTouched);
                labImageCell.ExplodedViewerTouched  += new System.EventHandler(labImageCell_ExplodedViewerTouched);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, when disposing is true.
            // base.Dispose runs on both paths.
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
            this.SuspendLayout();
            // 
            // labImageCell1
            // 
            this.labImageCell1.DeselectedAndAcceptedBackgroundDatabaseKey = null;
            this.labImageCell1.DeselectedAndRejectedBackgroundDatabaseKey = null;
            this.labImageCell1.IdentifierForControl = "LabImageCell";
            this.labImageCell1.LocalizedCoordsLanguage = "";
            this.labImageCell1.Location = new System.Drawing.Point(3, 3);
            this.labImageCell1.Name = "labImageCell1";
            this.labImageCell1.SelectedAndAcceptedBackgroundDatabaseKey = null;
            this.labImageCell1.SelectedAndRejectedBackgroundDatabaseKey = null;
            this.labImageCell1.Size = new System.Drawing.Size(636, 574);
            this.labImageCell1.StaticContentControl = false;
            this.labImageCell1.TabIndex = 1;
            // 
            // TN1PreviewPane
            // 
            this.Controls.Add(this.labImageCell1);
            this.Name = "TN1PreviewPane";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private LabImageCell labImageCell1;     
    }    
}
