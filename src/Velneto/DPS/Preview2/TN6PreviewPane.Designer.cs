namespace Velneto.DPS.Preview2 {
	class TN6PreviewPane : TNBasePreviewPane {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private LabImageCell labImageCell1;
		private LabImageCell labImageCell2;
		private LabImageCell labImageCell3;
		private LabImageCell labImageCell6;
		private LabImageCell labImageCell5;
		private LabImageCell labImageCell4;

		public TN6PreviewPane()
		{
			InitializeComponent();

			// Set Location On Large Display
			this._tncells = new System.Collections.Generic.List<LabImageCell>( 
				new LabImageCell[] {
								   this.labImageCell1, this.labImageCell2, this.labImageCell3, this.labImageCell4,
								   this.labImageCell5, this.labImageCell6} );

			for ( int i = 0; i < _tncells.Count; i++ )
			{
				LabImageCell ic = _tncells[i];

				ic.LabelRed.Location = new System.Drawing.Point( 1, 172 );
				ic.LabelRed.Size = new System.Drawing.Size( 23, 12 );
				ic.LabelRed.Font = new System.Drawing.Font( "Arial", 8F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold ) ) ) );
				ic.LabelGreen.Location = new System.Drawing.Point( 1, 184 );
				ic.LabelGreen.Size = new System.Drawing.Size( 23, 12 );
				ic.LabelGreen.Font = new System.Drawing.Font( "Arial", 8F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold ) ) ) );
				ic.LabelBlue.Location = new System.Drawing.Point( 1, 196 );
				ic.LabelBlue.Size = new System.Drawing.Size( 23, 12 );
				ic.LabelBlue.Font = new System.Drawing.Font( "Arial", 8F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold ) ) ) );
				ic.LabelDensity.Location = new System.Drawing.Point( 1, 208 );
				ic.LabelDensity.Size = new System.Drawing.Size( 23, 12 );
				ic.LabelDensity.Font = new System.Drawing.Font( "Arial", 8F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold ) ) ) );
				ic.LabelContrast.Location = new System.Drawing.Point( 1, 220 );
				ic.LabelContrast.Size = new System.Drawing.Size( 23, 12 );
				ic.LabelContrast.Font = new System.Drawing.Font( "Arial", 8F, ( (System.Drawing.FontStyle)( ( System.Drawing.FontStyle.Bold ) ) ) );
				ic.controlProductLabel.Location = new System.Drawing.Point( 47, 203 );
				ic.controlProductLabel.Size = new System.Drawing.Size( 155, 30 );
				ic.controlProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LargeTextWhiteOutline12;

				ic.SetImaViewerRegion( new System.Drawing.Point( 26, 26 ), new System.Drawing.Size( 160, 184 ) );


				//Skins Setup
				ic.SelectedAndAcceptedBackgroundDatabaseKey = "ImageCell6.SelectedAcceptedBackground";
				ic.SelectedAndRejectedBackgroundDatabaseKey = "ImageCell6.SelectedRejectedBackground";
				ic.DeselectedAndAcceptedBackgroundDatabaseKey = "ImageCell6.DeselectedAcceptedBackground";
				ic.DeselectedAndRejectedBackgroundDatabaseKey = "ImageCell6.DeselectedRejectedBackground";

				ic.CellIndex = i;
				ic.IsCMYDVisible = true;
				ic.IsProductVisible = true;
				ic.PictureVisible = true;
				ic.Selectable = true;
				ic.ResetImaViewerImage();

				ic.ImageCellTouched += new System.EventHandler( this.labImageCell_ImageCellTouched );
				ic.ExplodedViewerTouched += new System.EventHandler( this.labImageCell_ExplodedViewerTouched );
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labImageCell1 = new LabImageCell();
			this.labImageCell2 = new LabImageCell();
			this.labImageCell3 = new LabImageCell();
			this.labImageCell6 = new LabImageCell();
			this.labImageCell5 = new LabImageCell();
			this.labImageCell4 = new LabImageCell();
			this.SuspendLayout();
			// 
			// labImageCell1
			// 
			this.labImageCell1.DeselectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell1.DeselectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell1.IdentifierForControl = "LabImageCell";
			this.labImageCell1.LocalizedCoordsLanguage = "";
			this.labImageCell1.Location = new System.Drawing.Point(1, 3);
			this.labImageCell1.Name = "labImageCell1";
			this.labImageCell1.SelectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell1.SelectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell1.Size = new System.Drawing.Size(212, 236);
			this.labImageCell1.StaticContentControl = false;
			this.labImageCell1.TabIndex = 0;
			// 
			// labImageCell2
			// 
			this.labImageCell2.DeselectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell2.DeselectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell2.IdentifierForControl = "LabImageCell";
			this.labImageCell2.LocalizedCoordsLanguage = "";
			this.labImageCell2.Location = new System.Drawing.Point(213, 3);
			this.labImageCell2.Name = "labImageCell2";
			this.labImageCell2.SelectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell2.SelectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell2.Size = new System.Drawing.Size(212, 236);
			this.labImageCell2.StaticContentControl = false;
			this.labImageCell2.TabIndex = 1;
			// 
			// labImageCell3
			// 
			this.labImageCell3.DeselectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell3.DeselectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell3.IdentifierForControl = "LabImageCell";
			this.labImageCell3.LocalizedCoordsLanguage = "";
			this.labImageCell3.Location = new System.Drawing.Point(426, 3);
			this.labImageCell3.Name = "labImageCell3";
			this.labImageCell3.SelectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell3.SelectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell3.Size = new System.Drawing.Size(212, 236);
			this.labImageCell3.StaticContentControl = false;
			this.labImageCell3.TabIndex = 2;
			// 
			// labImageCell6
			// 
			this.labImageCell6.DeselectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell6.DeselectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell6.IdentifierForControl = "LabImageCell";
			this.labImageCell6.LocalizedCoordsLanguage = "";
			this.labImageCell6.Location = new System.Drawing.Point(426, 245);
			this.labImageCell6.Name = "labImageCell6";
			this.labImageCell6.SelectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell6.SelectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell6.Size = new System.Drawing.Size(212, 236);
			this.labImageCell6.StaticContentControl = false;
			this.labImageCell6.TabIndex = 5;
			// 
			// labImageCell5
			// 
			this.labImageCell5.DeselectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell5.DeselectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell5.IdentifierForControl = "LabImageCell";
			this.labImageCell5.LocalizedCoordsLanguage = "";
			this.labImageCell5.Location = new System.Drawing.Point(213, 245);
			this.labImageCell5.Name = "labImageCell5";
			this.labImageCell5.SelectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell5.SelectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell5.Size = new System.Drawing.Size(212, 236);
			this.labImageCell5.StaticContentControl = false;
			this.labImageCell5.TabIndex = 4;
			// 
			// labImageCell4
			// 
			this.labImageCell4.DeselectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell4.DeselectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell4.IdentifierForControl = "LabImageCell";
			this.labImageCell4.LocalizedCoordsLanguage = "";
			this.labImageCell4.Location = new System.Drawing.Point(1, 245);
			this.labImageCell4.Name = "labImageCell4";
			this.labImageCell4.SelectedAndAcceptedBackgroundDatabaseKey = null;
			this.labImageCell4.SelectedAndRejectedBackgroundDatabaseKey = null;
			this.labImageCell4.Size = new System.Drawing.Size(212, 236);
			this.labImageCell4.StaticContentControl = false;
			this.labImageCell4.TabIndex = 3;
			// 
			// TN6PreviewPane
			// 
			this.Controls.Add(this.labImageCell6);
			this.Controls.Add(this.labImageCell5);
			this.Controls.Add(this.labImageCell4);
			this.Controls.Add(this.labImageCell3);
			this.Controls.Add(this.labImageCell2);
			this.Controls.Add(this.labImageCell1);
			this.Name = "TN6PreviewPane";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
