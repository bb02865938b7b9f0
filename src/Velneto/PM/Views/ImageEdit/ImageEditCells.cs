/*
 * Defines a clickable thumbnail cell made of a background box, an image viewer and a label showing
 * the effect name. Clicks and mouse moves on each child are raised again as the cell's own events,
 * so a parent handles one control. Setting EffectName renames the children, and SelectedState
 * swaps the background's database key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using LoggingHelper = Velneto.RetailPlatform.Logging.LoggingHelper;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.ImageEdit
{
	public class MyImageCell : KioskUserControlBase
	{
		#region Properties & Member Variables

		protected		ImageBox		backgroundImageBox;
		protected	  TransparentLabel	effectName;
		private		  string		  _effectName;

		/// <summary>
		/// This differs from the designer's initial background key, so the cell only shows this key
		/// once SelectedState is first set to false.
		/// </summary>
		protected string unselectedBackgroundKey = "FormBorderComposition.ImageCellLandscapeBackground1";
		protected string selectedBackgroundKey  = "Edit.SelectedCell";
		protected ImaViewer imaViewer;
		#endregion
		#region Construction

		public MyImageCell()
		{
			// This call is required by the Windows Forms Designer
			InitializeComponent();
		}

		#endregion	// Construction

		public string EffectName
		{
			get
			{
				return this._effectName;
			}
			set
			{				
				this._effectName = value;
				// Child names come from the effect name; for example, "Blur" gives "viewerBlur",
				// "bgBlur" and "effectNameBlur".
				this.imaViewer.Name = "viewer" + this._effectName;
				this.backgroundImageBox.Name	= "bg" + this._effectName;
				this.effectName.Name = "effectName" + this._effectName;
				this.effectName.Text = this._effectName;
			}
		}

		public System.Drawing.Image Picture
		{
			get
			{
				Image returnImage = null;
				// Reads the viewer's Image, not the PreRenderedImageSource that the setter
				// assigns.
				returnImage = this.imaViewer.Image;
				return returnImage; 
			}
			set
			{

				this.imaViewer.PreRenderedImageSource = value;
			}
		}

		#region Component Designer Items


		/// <summary> 
		/// Designer support - DO NOT MODIFY CODE INSIDE THIS METHOD!
		/// </summary>
		protected virtual void InitializeComponent()
        {
			this.backgroundImageBox = new ImageBox();
			this.effectName = new TransparentLabel();
			this.imaViewer = new ImaViewer();
			this.SuspendLayout();
			// 
			// backgroundImageBox
			// 
			this.backgroundImageBox.DatabaseKey = "TN20ImageCell.RegularBackground";
			this.backgroundImageBox.IdentifierForControl = "MyImageCell.Background";
			this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
			this.backgroundImageBox.Name = "backgroundImageBox";
			this.backgroundImageBox.Size = new System.Drawing.Size(127, 134);
			this.backgroundImageBox.StaticContentControl = false;
			this.backgroundImageBox.TabIndex = 0;
			this.backgroundImageBox.Click += new System.EventHandler(this.TNScrollButton_Click);
			this.backgroundImageBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.myMouseMove);
			// 
			// effectName
			// 
			this.effectName.DatabaseKey = "";
			this.effectName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.effectName.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(LabelTextCategory.TN20Image));
			this.effectName.ForeColor = System.Drawing.Color.Black;
			this.effectName.IdentifierForControl = null;
			this.effectName.Location = new System.Drawing.Point(8, 117);
			this.effectName.Name = "effectName";
			this.effectName.Size = new System.Drawing.Size(110, 13);
			this.effectName.StaticContentControl = true;
			this.effectName.TabIndex = 5;
			this.effectName.Text = "Name";
			this.effectName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.effectName.TextAlignLocked = false;
			this.effectName.TextColorKey = null;
			this.effectName.TextDatabaseKey = "";
			this.effectName.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(LabelTextCategory.TN20Image));
			this.effectName.TextMargin = ((byte)(0));
			this.effectName.TextOpacity = 255;
			this.effectName.TextTrimming = System.Drawing.StringTrimming.Word;
			this.effectName.TextUseParentText = true;
			this.effectName.Trimming = System.Drawing.StringTrimming.Word;
			this.effectName.Click += new System.EventHandler(this.TNScrollButton_Click);
			this.effectName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.myMouseMove);
			// 
			// imaViewer
			// 
			this.imaViewer.BackColor = System.Drawing.Color.LightGray;
			this.imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imaViewer.ForeColor = System.Drawing.Color.LightGray;			
			this.imaViewer.Location = new System.Drawing.Point(11, 10);
			this.imaViewer.Name = "imaViewer";
			this.imaViewer.Size = new System.Drawing.Size(105, 105);
			this.imaViewer.TabIndex = 21;
			this.imaViewer.Click += new System.EventHandler(TNScrollButton_Click);
			this.imaViewer.MouseMove += new MouseEventHandler(myMouseMove);
			// 
			// MyImageCell
			// 
			this.Controls.Add(this.effectName);
			this.Controls.Add(this.imaViewer);
			this.Controls.Add(this.backgroundImageBox);
			this.Name = "MyImageCell";
			this.Size = new System.Drawing.Size(127, 134);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion	// Component Designer Items


		#region Button Event

		private void TNScrollButton_Click(object sender, EventArgs e)
		{
			// Raising the cell's own Click lets a handler on the cell receive clicks landing on
			// any child.
			OnClick( e );
		}

		private void myMouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove( e );
		}

		public bool SelectedState
		{
			set
			{
				// The property has only a setter; the state lives only in the background's key,
				// and Refresh repaints straight away.
				if ( value )
					this.backgroundImageBox.DatabaseKey = this.selectedBackgroundKey;
				else
					this.backgroundImageBox.DatabaseKey = this.unselectedBackgroundKey;
				this.Refresh();
			}
		}
		#endregion		// Button Event

	}	// class MyImageCell
}
