using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms; 
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Config;

#if PM_REFACTORING
	using Velneto.RetailPlatform.BusinessObjects;
	using Velneto.PM.BusinessObjects;
	using Velneto.PM.GUIComponents;
	using Velneto.PM.Common;
#else
using Velneto.PM.AppObjects;
using Velneto.PM.Common;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;
#endif



namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Summary description for FormSelectAutoCollageBackground.
	/// </summary>
	public class FormSelectAutoCollageBackground : KioskFormBase, IKioskViewTransition ,IKioskActionSettings
	{
		public delegate void ThumbNailReadyHandler(int index, Image img);
		public interface IController
		{
			void EnteringForm();
			int NumberOfCreatives();
			void PageChanged(int page);

			string MediaState{set;}

			event ThumbNailReadyHandler ThumbnailReady;

			void HandleAction(int index);

			ViewChange ShouldShowForm();
		}
		public class DummyController : KioskFormController, FormSelectAutoCollageBackground.IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}
			public void EnteringForm()
			{
			}
			public ViewChange ShouldShowForm()
			{
				return ViewChange.NoChange;
			}
			public int NumberOfCreatives()
			{
				return 6;
			}
			public void PageChanged(int newPageNumber)
			{
			}
			public string MediaState{set{}}

			ThumbNailReadyHandler _thumbnailReady;

			public event ThumbNailReadyHandler ThumbnailReady
			{
				add { _thumbnailReady += value; }
				remove { _thumbnailReady -= value; }
			}
			public void HandleAction(int index)
			{
			}
		}

		private FormSelectAutoCollageBackground.IController MyController
		{
			get
			{
				if(Controller == null && base.DebugMode)
				{
					if(_dummy == null)
					{
						_dummy = new FormSelectAutoCollageBackground.DummyController(null);
					}
					return _dummy;
				}

				return Controller as FormSelectAutoCollageBackground.IController;
			}
		}
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;

		// Multi media support.
		private IMediaSupport _mm = MediaSupport.Instance;

		private const int bottomRowStartsAt = ImageCellCount / 2;
		private ImageBox backPlatform;
		private ImageButton arrowPrev;
		private ImageButton arrowNext;
		private CreativeThumb imageCell1;
		private CreativeThumb imageCell2;
		private CreativeThumb imageCell3;
		private CreativeThumb imageCell4;
		private CreativeThumb imageCell5;
		private CreativeThumb imageCell6;
		private TransparentLabel errorLabel;
		private KioskTrackBar trackBar;
		
		DummyController _dummy = null;
		private string _positionText;
		private int _page = -1;
		private CreativeThumb[] _imageCells;

		//This variable is to determine whether or not enable the page wrapping
		//In the case where number of creatives is less than the number of cells.
		private bool m_PageWrappingEnabled = false;
		private bool _cellClicked = false;
		private int _initialImage = 0; 
		private bool _unhooked = true;
	 
		private const int ImageCellCount = 6;

		public FormSelectAutoCollageBackground(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this._logger = new LoggingHelper("FormSelectAutoCollageBackground");
			_imageCells = new CreativeThumb[] {imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6};
			_MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");

			trackBar.ImageChanged += arrowPrev.UnderlyingImageChangedHandler;
			trackBar.ImageChanged += arrowNext.UnderlyingImageChangedHandler;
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
			this.backPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.arrowPrev = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.arrowNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageCell1 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell2 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell3 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell4 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell5 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell6 = new Velneto.PM.Views.Products.CreativeThumb();
			this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
			this.SuspendLayout();
			// 
			// backPlatform
			// 
			this.backPlatform.DatabaseKey = "FormCreatives.BackPlatformNoTab";
			this.backPlatform.Location = new System.Drawing.Point(0, 79);
			this.backPlatform.Name = "backPlatform";
			this.backPlatform.Size = new System.Drawing.Size(690, 682);
			this.backPlatform.TabIndex = 7;
			// 
			// arrowPrev
			// 
			this.arrowPrev.DatabaseKey = "FormBatchSelectTN.PageLeft";
			this.arrowPrev.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.arrowPrev.Hilighted = false;
			this.arrowPrev.IdentifierForControl = null;
			this.arrowPrev.Location = new System.Drawing.Point(20, 665);
			this.arrowPrev.Name = "arrowPrev";
			this.arrowPrev.Size = new System.Drawing.Size(53, 76);
			this.arrowPrev.StaticContentControl = true;
			this.arrowPrev.TabIndex = 8;
			this.arrowPrev.Text = "imageButton1";
			this.arrowPrev.TextAlignLocked = false;
			this.arrowPrev.TextColorKey = null;
			this.arrowPrev.TextDatabaseKey = null;
			this.arrowPrev.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.arrowPrev.TextMargin = 0;
			this.arrowPrev.TextOpacity = 255;
			this.arrowPrev.TextTrimming = System.Drawing.StringTrimming.Word;
			this.arrowPrev.TextUseParentText = false;
			this.arrowPrev.Trimming = System.Drawing.StringTrimming.Word;
			this.arrowPrev.Click += new System.EventHandler(this.arrowPrev_Click);
			this.arrowPrev.AutoClick += new System.EventHandler(this.arrowPrev_Click);
			// 
			// arrowNext
			// 
			this.arrowNext.DatabaseKey = "FormBatchSelectTN.PageRight";
			this.arrowNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.arrowNext.Hilighted = false;
			this.arrowNext.IdentifierForControl = null;
			this.arrowNext.Location = new System.Drawing.Point(615, 665);
			this.arrowNext.Name = "arrowNext";
			this.arrowNext.Size = new System.Drawing.Size(53, 76);
			this.arrowNext.StaticContentControl = true;
			this.arrowNext.TabIndex = 9;
			this.arrowNext.Text = "imageButton1";
			this.arrowNext.TextAlignLocked = false;
			this.arrowNext.TextColorKey = null;
			this.arrowNext.TextDatabaseKey = null;
			this.arrowNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.arrowNext.TextMargin = 0;
			this.arrowNext.TextOpacity = 255;
			this.arrowNext.TextTrimming = System.Drawing.StringTrimming.Word;
			this.arrowNext.TextUseParentText = false;
			this.arrowNext.Trimming = System.Drawing.StringTrimming.Word;
			this.arrowNext.Click += new System.EventHandler(this.arrowNext_Click);
			this.arrowNext.AutoClick += new System.EventHandler(this.arrowNext_Click);
			// 
			// imageCell1
			// 
			this.imageCell1.AdditionalInfoText = "label";
			this.imageCell1.AdditionalInfoVisible = true;
			this.imageCell1.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell1.CellSize = new System.Drawing.Size(214, 254);
			this.imageCell1.CreativeLabelColorKey = null;
			this.imageCell1.CreativeLabelDatabaseKey = null;
			this.imageCell1.ExtraCreativeDBKey = null;
			this.imageCell1.IdentifierForControl = "";
			this.imageCell1.LabelLocation = new System.Drawing.Point(12, 12);
			this.imageCell1.LabelSize = new System.Drawing.Size(190, 30);
			this.imageCell1.LocalizedCoordsLanguage = "";
			this.imageCell1.Location = new System.Drawing.Point(18, 105);
			this.imageCell1.Name = "imageCell1";
			this.imageCell1.Size = new System.Drawing.Size(214, 254);
			this.imageCell1.StaticContentControl = false;
			this.imageCell1.TabIndex = 18;
			this.imageCell1.ViewLocation = new System.Drawing.Point(12, 32);
			this.imageCell1.ViewSize = new System.Drawing.Size(190, 190);
			this.imageCell1.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell2
			// 
			this.imageCell2.AdditionalInfoText = "label";
			this.imageCell2.AdditionalInfoVisible = true;
			this.imageCell2.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell2.CellSize = new System.Drawing.Size(214, 254);
			this.imageCell2.CreativeLabelColorKey = null;
			this.imageCell2.CreativeLabelDatabaseKey = null;
			this.imageCell2.ExtraCreativeDBKey = null;
			this.imageCell2.IdentifierForControl = "";
			this.imageCell2.LabelLocation = new System.Drawing.Point(12, 12);
			this.imageCell2.LabelSize = new System.Drawing.Size(190, 30);
			this.imageCell2.LocalizedCoordsLanguage = "";
			this.imageCell2.Location = new System.Drawing.Point(237, 105);
			this.imageCell2.Name = "imageCell2";
			this.imageCell2.Size = new System.Drawing.Size(214, 254);
			this.imageCell2.StaticContentControl = false;
			this.imageCell2.TabIndex = 18;
			this.imageCell2.ViewLocation = new System.Drawing.Point(12, 32);
			this.imageCell2.ViewSize = new System.Drawing.Size(190, 190);
			this.imageCell2.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell3
			// 
			this.imageCell3.AdditionalInfoText = "label";
			this.imageCell3.AdditionalInfoVisible = true;
			this.imageCell3.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell3.CellSize = new System.Drawing.Size(214, 254);
			this.imageCell3.CreativeLabelColorKey = null;
			this.imageCell3.CreativeLabelDatabaseKey = null;
			this.imageCell3.ExtraCreativeDBKey = null;
			this.imageCell3.IdentifierForControl = "";
			this.imageCell3.LabelLocation = new System.Drawing.Point(12, 12);
			this.imageCell3.LabelSize = new System.Drawing.Size(190, 30);
			this.imageCell3.LocalizedCoordsLanguage = "";
			this.imageCell3.Location = new System.Drawing.Point(456, 105);
			this.imageCell3.Name = "imageCell3";
			this.imageCell3.Size = new System.Drawing.Size(214, 254);
			this.imageCell3.StaticContentControl = false;
			this.imageCell3.TabIndex = 18;
			this.imageCell3.ViewLocation = new System.Drawing.Point(12, 32);
			this.imageCell3.ViewSize = new System.Drawing.Size(190, 190);
			this.imageCell3.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell4
			// 
			this.imageCell4.AdditionalInfoText = "label";
			this.imageCell4.AdditionalInfoVisible = true;
			this.imageCell4.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell4.CellSize = new System.Drawing.Size(214, 254);
			this.imageCell4.CreativeLabelColorKey = null;
			this.imageCell4.CreativeLabelDatabaseKey = null;
			this.imageCell4.ExtraCreativeDBKey = null;
			this.imageCell4.IdentifierForControl = "";
			this.imageCell4.LabelLocation = new System.Drawing.Point(12, 12);
			this.imageCell4.LabelSize = new System.Drawing.Size(190, 30);
			this.imageCell4.LocalizedCoordsLanguage = "";
			this.imageCell4.Location = new System.Drawing.Point(18, 394);
			this.imageCell4.Name = "imageCell4";
			this.imageCell4.Size = new System.Drawing.Size(214, 254);
			this.imageCell4.StaticContentControl = false;
			this.imageCell4.TabIndex = 18;
			this.imageCell4.ViewLocation = new System.Drawing.Point(12, 32);
			this.imageCell4.ViewSize = new System.Drawing.Size(190, 190);
			this.imageCell4.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell5
			// 
			this.imageCell5.AdditionalInfoText = "label";
			this.imageCell5.AdditionalInfoVisible = true;
			this.imageCell5.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell5.CellSize = new System.Drawing.Size(214, 254);
			this.imageCell5.CreativeLabelColorKey = null;
			this.imageCell5.CreativeLabelDatabaseKey = null;
			this.imageCell5.ExtraCreativeDBKey = null;
			this.imageCell5.IdentifierForControl = "";
			this.imageCell5.LabelLocation = new System.Drawing.Point(12, 12);
			this.imageCell5.LabelSize = new System.Drawing.Size(190, 30);
			this.imageCell5.LocalizedCoordsLanguage = "";
			this.imageCell5.Location = new System.Drawing.Point(237, 394);
			this.imageCell5.Name = "imageCell5";
			this.imageCell5.Size = new System.Drawing.Size(214, 254);
			this.imageCell5.StaticContentControl = false;
			this.imageCell5.TabIndex = 18;
			this.imageCell5.ViewLocation = new System.Drawing.Point(12, 32);
			this.imageCell5.ViewSize = new System.Drawing.Size(190, 190);
			this.imageCell5.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell6
			// 
			this.imageCell6.AdditionalInfoText = "label";
			this.imageCell6.AdditionalInfoVisible = true;
			this.imageCell6.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell6.CellSize = new System.Drawing.Size(214, 254);
			this.imageCell6.CreativeLabelColorKey = null;
			this.imageCell6.CreativeLabelDatabaseKey = null;
			this.imageCell6.ExtraCreativeDBKey = null;
			this.imageCell6.IdentifierForControl = "";
			this.imageCell6.LabelLocation = new System.Drawing.Point(12, 12);
			this.imageCell6.LabelSize = new System.Drawing.Size(190, 30);
			this.imageCell6.LocalizedCoordsLanguage = "";
			this.imageCell6.Location = new System.Drawing.Point(456, 394);
			this.imageCell6.Name = "imageCell6";
			this.imageCell6.Size = new System.Drawing.Size(214, 254);
			this.imageCell6.StaticContentControl = false;
			this.imageCell6.TabIndex = 18;
			this.imageCell6.ViewLocation = new System.Drawing.Point(12, 32);
			this.imageCell6.ViewSize = new System.Drawing.Size(190, 190);
			this.imageCell6.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// errorLabel
			// 
			this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
			this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Static;
			this.errorLabel.ForeColor = System.Drawing.Color.White;
			this.errorLabel.IdentifierForControl = null;
			this.errorLabel.Location = new System.Drawing.Point(64, 264);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new System.Drawing.Size(536, 80);
			this.errorLabel.StaticContentControl = true;
			this.errorLabel.TabIndex = 19;
			this.errorLabel.Text = "There are no borders available.";
			this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.errorLabel.TextAlignLocked = false;
			this.errorLabel.TextColorKey = null;
			this.errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
			this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Static;
			this.errorLabel.TextMargin = 0;
			this.errorLabel.TextOpacity = 255;
			this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.errorLabel.TextUseParentText = true;
			this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// trackBar
			// 
			this.trackBar.BackColor = System.Drawing.Color.White;
			this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
			this.trackBar.DrawBarToWidth = true;
			this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
			this.trackBar.LocalizedCoordsLanguage = "";
			this.trackBar.Location = new System.Drawing.Point(70, 660);
			this.trackBar.Maximum = 100;
			this.trackBar.Minimum = 0;
			this.trackBar.Name = "trackBar";
			this.trackBar.PositionTextBackgroundVisible = true;
			this.trackBar.PositionTextBorderVisible = true;
			this.trackBar.Size = new System.Drawing.Size(544, 76);
			this.trackBar.TabIndex = 20;
			this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.trackBar.Value = 100;
			this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
			this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
			// 
			// FormSelectAutoCollageBackground
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.arrowPrev);
			this.Controls.Add(this.arrowNext);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.imageCell6);
			this.Controls.Add(this.imageCell5);
			this.Controls.Add(this.imageCell4);
			this.Controls.Add(this.imageCell3);
			this.Controls.Add(this.imageCell2);
			this.Controls.Add(this.imageCell1);
			this.Controls.Add(this.backPlatform);
			this.Name = "FormSelectAutoCollageBackground";
			this.ShowInTaskbar = false;
			this.Text = "FormSelectAutoCollageBackground";
			this.Controls.SetChildIndex(backPlatform, 0);
			this.Controls.SetChildIndex(imageCell1, 0);
			this.Controls.SetChildIndex(imageCell2, 0);
			this.Controls.SetChildIndex(imageCell3, 0);
			this.Controls.SetChildIndex(imageCell4, 0);
			this.Controls.SetChildIndex(imageCell5, 0);
			this.Controls.SetChildIndex(imageCell6, 0);
			this.Controls.SetChildIndex(errorLabel, 0);
			this.Controls.SetChildIndex(arrowNext, 0);
			this.Controls.SetChildIndex(arrowPrev, 0);
			this.Controls.SetChildIndex(trackBar, 0);
			this.ResumeLayout(false);
		}
		#endregion


		public void KioskViewActivated()
		{
			_cellClicked = false;
			MyController.MediaState = _MediaState;
			MyController.EnteringForm();
			PlayAudio();
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
			_unhooked = false;
			ForceShowPage(0);
		}

		public bool ActionVisible
		{
			get
			{
				return false;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "FormBatchSelectTN.ActionLabel";
			}
		}

		private void RenderSubmitsFinished (IAsyncResult result)
		{
			EventHandler renderSubmitsEndBatch = (EventHandler)result.AsyncState;
			renderSubmitsEndBatch.EndInvoke(result);
		} 
		private void imageCell_ImageCellTouched(object sender, System.EventArgs e)
		{
			CreativeThumb cell = sender as CreativeThumb;
			if(cell == null)
			{
				return;
			}
			
			if(_cellClicked)
			{
				return;
			}
	        if(cell.Picture != null)
	        {
				_cellClicked = true;
				Unhook();
				MyController.HandleAction(cell.CellIndex);
			}
			else
			{
				KioskMessageBox kmb = new KioskMessageBox();
				kmb.LabelDatabaseKeys = "Common.OK";
				kmb.ButtonDatabaseKeys = "Common.SmallDone";
				kmb.MessageDatabaseKey = "This Border has failed to Render, please select a different border";
				kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";
				kmb.AutoDismissSeconds =20;
				kmb.TopMost = true;
				kmb.StartPosition = FormStartPosition.CenterScreen;
				kmb.ShowDialog();
			}
		}

        	private void trackBar_ValueModified(object sender, System.EventArgs e)
		{
			ShowPage(trackBar.Value);
		}
		private string trackBar_PositionTextNeeded(object sender, int position)
		{
			int currentRow = trackBar.Value;
			int last;
			int start = currentRow * ImageCellCount + 1;
			string ss = start.ToString();
			if (currentRow < LastPage) {
				int st = currentRow * ImageCellCount + ImageCellCount;
				last = st;
			} else {
				last = MyController.NumberOfCreatives();
			}
			string se = last.ToString();
			if(se.Equals(ss)) {
				return se;
			}
			if (_positionText == null) {
				_positionText = _mm.GetTextString("FormBatchSelectTN.ScrollPosition");
			}
			return string.Format(_positionText, ss, se);
		}
		private void Unhook()
		{
			_unhooked = true;
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
		}
		public override void HandlePrevious ()
		{
			Unhook();
			base.HandlePrevious ();
		}
		public override bool HandleStartOver ()
		{
			Unhook();
			return base.HandleStartOver ();
		}
		public override void TimeoutDialogTimedOut ()
		{
			Unhook();
			base.TimeoutDialogTimedOut ();
		}
		public override void TimeoutDialogStartOver ()
		{
			Unhook();
			base.TimeoutDialogStartOver ();
		}
		private int LastPage
		{
			get
			{
				int numberOfItems = MyController.NumberOfCreatives();
				int numberOfDividedItems = numberOfItems / ImageCellCount;
				
				if (numberOfItems > numberOfDividedItems*ImageCellCount)
					numberOfDividedItems++;
				
				//trackBar indexes by zero.
				return numberOfDividedItems - 1;
			}
		}
		int _CreativeCount = 0;
		private void ForceShowPage(int page)
		{
			//Surrpress use _page
			_page = -1;

			//Determine whether or not to enable the Page Wrapping
			_CreativeCount = MyController.NumberOfCreatives();
			if (_CreativeCount >= ImageCellCount)
			{
				m_PageWrappingEnabled = true;
			}
			else
			{
				m_PageWrappingEnabled = false;
			}
            
			//Disable/Enable left and right arrows and trackBar
			arrowPrev.Visible = m_PageWrappingEnabled;
			arrowNext.Visible = m_PageWrappingEnabled;
			trackBar.Visible = m_PageWrappingEnabled;
				
			ShowPage(page);
		}
		private string _MediaState;
		private void ShowPage(int page)
		{
			if (_page == page) 
			{
				return;
			}
			
			_page = page;
			_initialImage = _page * ImageCellCount;

			//Enable or disable left and right arrows depending on the number of pages
			bool enabled = LastPage != 0;
			arrowPrev.Enabled = enabled;
			arrowNext.Enabled = enabled;
			
			if (enabled) 
			{
				trackBar.Enabled = true;
				trackBar.Minimum = 0;
				trackBar.Maximum = LastPage;
				trackBar.Value = page;
			} 
			else 
			{
				trackBar.Enabled = false;
			}
			int numberOfCreatives = MyController.NumberOfCreatives();

			for (int i = 0; i < ImageCellCount; i++) 
			{
				// Prepare the element in the view
				CreativeThumb cell = _imageCells[i];
				cell.PleaseWaitVisible = false;
				
				cell.CellIndex = (_page)*ImageCellCount + i;
				cell.Visible = cell.CellIndex < numberOfCreatives;

				if (cell.Visible) 
				{
					//Empty out the image
					//Because we cant keep all of the images in memory
					cell.PictureVisible =  false;					
					
					//Force the thumbnails to update
					cell.CreativeLabelText = "";
					cell.IdentifierForControl = "";
					cell.AdditionalInfoVisible = false;
				}
			}
			if (numberOfCreatives == 0)
			{
				errorLabel.Visible=true;
			}
			else
			{
				errorLabel.Visible = false;
			}
			MyController.PageChanged(page);
			Update();
		}

		private void arrowPrev_Click(object sender, System.EventArgs e)
		{
			int newPage;
			if(_page == 0)
				newPage = LastPage;
			else
				newPage = _page - 1;

			ShowPage(newPage);
		}

		private void arrowNext_Click(object sender, System.EventArgs e)
		{
			int newPage;
			if(_page == LastPage)
				newPage = 0;
			else
				newPage = _page + 1;

			ShowPage(newPage);
		}

		private void MyController_ThumbnailReady(int index, Image img)
		{
			if(_cellClicked || _unhooked)
				return;
			if(InvokeRequired)
			{
				ThumbNailReadyHandler handler = new ThumbNailReadyHandler(MyController_ThumbnailReady);
				BeginInvoke(handler, new object[] {index, img});
				return;
			}
			int s = index - (_page * ImageCellCount);
			if(s < 0 ||
			   s >= ImageCellCount)
			{
				return;
			}
			CreativeThumb thumb = _imageCells[s];
			thumb.Picture = img;
			thumb.PictureVisible = true;
			thumb.PleaseWaitVisible = false;
		}

		/// <summary>
		/// Initiailize this form
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}
	}
}
