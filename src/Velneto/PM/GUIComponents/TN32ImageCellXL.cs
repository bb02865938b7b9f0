/*
 * A touch-screen thumbnail cell showing one picture with an ID label, a quantity-and-product
 * caption, a selection icon, a warning glyph and optional video overlays and buttons.
 * ExpandedStateChanged switches between an expanded layout (small viewer plus the edits or extract
 * button) and a collapsed one (large viewer with caption and video overlays), and the layout
 * setters call it. Quantity and product-text setters go through SetQuantityControls and
 * UpdateProductInfoField to rebuild the icon and caption. Child touches surface as
 * ImageCellTouched and button clicks as their own events, all dropped while Selectable is false. A
 * timer created on demand blinks a please-wait label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.GUIComponents
{
    public class TN32ImageCellXL : KioskUserControlBase, IBatchSelectionImageCell3, IBatchSelectionImageCell4
	{
       

        /// <summary>
        /// Child controls are built in InitializeComponent; the overlay controls sit in front of
        /// the two viewers, and the constructor wires four of them to both viewers' ImageChanged.
        /// </summary>
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxBackground;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxWarning;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonEdits;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelID;
        protected Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPleaseWait;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelProduct;
        protected Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewerSmall;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelMakePictures;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelExtractVideo;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonExtractVideo;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxVideoGlyph;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelVideoTime;

		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Kept at or below _maximumQuantity by the Quantity and MaximumQuantity setters whenever
        /// that limit is not -1.
        /// </summary>
        private int _quantity = 0;
        private bool _warningVisible = false;
        private int _cellIndex;

        /// <summary>
        /// INITIAL_DELAY is how long the please-wait label stays hidden before it first appears;
        /// BLINK_DELAY is the toggle period after that. _pleaseWaitTimer_Tick tells the two phases
        /// apart by comparing the timer interval with INITIAL_DELAY.
        /// </summary>
        protected int INITIAL_DELAY = 1000; // milliseconds
        protected int BLINK_DELAY = 250;    // milliseconds

        /// <summary>
        /// Database keys for images displayed on this imagecell.
        /// </summary>
        protected string _regularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
        /// <summary>
        /// These two keys feed imageBoxSelectionBox through SetQuantityControls: the selected icon
        /// while quantity is above zero, the other one at zero or below.
        /// </summary>
        protected string _selectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
        protected string _selectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
        private string _warningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
        private string _editsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
        /// <summary>
        /// Starts true, but the constructor never calls ExpandedStateChanged, so the designer
        /// layout (large viewer shown, small viewer hidden) stands until a layout setter runs;
        /// setting Expanded to true at that point returns early and changes nothing, whereas
        /// ToggleMode and MinimizedSelection always re-run the layout.
        /// </summary>
        protected bool _expanded = true;
        /// <summary>
        /// Read only in the collapsed branch of ExpandedStateChanged, where it hides the product
        /// caption unless alternate product text is in use.
        /// </summary>
        protected bool _toggleMode = false;

        /// <summary>
        /// -1 means no upper limit; any other value clamps Quantity in both the Quantity and
        /// MaximumQuantity setters.
        /// </summary>
        private int _maximumQuantity = -1;
        private bool _editsVisible = true;
        private bool _pictureVisible = true;
        private bool _selectable = true;
        /// <summary>
        /// A text key rather than display text: UpdateProductInfoField resolves it through
        /// MediaSupport before combining it with the quantity.
        /// </summary>
        private string _productInfo = "4x6";
        private bool _useAlternateProductText = false;
        private string _alternateProductText = "";
        private string _filename = "";
        /// <summary>
        /// Created by ShowPleaseWaitNotification on first use, then disposed and set back to null
        /// by HidePleaseWaitNotification and Dispose; null means no blink cycle is running.
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitTimer = null;
        /// <summary>
        /// While true, the expanded branch of ExpandedStateChanged does nothing, leaving whatever
        /// controls were visible before.
        /// </summary>
        private bool _minimizedSelection = false;

        /// <summary>
        /// Video mode swaps the edits button for the extract button in the expanded layout and
        /// enables the video glyph and time label in the collapsed one.
        /// </summary>
        private bool _videoMode = false;
        private bool _videoSelectable = true;
        /// <summary>
        /// Remembered visibility flags that ExpandedStateChanged and the video setters combine with
        /// _videoMode and _pictureVisible when they recompute overlay visibility.
        /// </summary>
        private bool _showProductLabel = true;
        private bool _showVideoTimeLabel = true;
        private bool _showVideoGlyph = true;

        public TN32ImageCellXL()
        {
          
            InitializeComponent();

            transparentLabelProduct.Text = "";

            // Both viewers notify the same four overlay controls when their image changes, so the
            // overlays hear from whichever viewer the current layout shows; Dispose removes these
            // same eight subscriptions.
            this.imaViewer.ImageChanged += new System.EventHandler(this.imageBoxSelectionBox.UnderlyingImageChangedHandler);
            this.imaViewer.ImageChanged += new System.EventHandler(this.transparentLabelID.UnderlyingImageChangedHandler);
            this.imaViewer.ImageChanged += new System.EventHandler(this.imageButtonEdits.UnderlyingImageChangedHandler);
            this.imaViewer.ImageChanged += new System.EventHandler(this.transparentLabelProduct.UnderlyingImageChangedHandler);

            this.imaViewerSmall.ImageChanged += new System.EventHandler(this.imageBoxSelectionBox.UnderlyingImageChangedHandler);
            this.imaViewerSmall.ImageChanged += new System.EventHandler(this.transparentLabelID.UnderlyingImageChangedHandler);
            this.imaViewerSmall.ImageChanged += new System.EventHandler(this.imageButtonEdits.UnderlyingImageChangedHandler);
            this.imaViewerSmall.ImageChanged += new System.EventHandler(this.transparentLabelProduct.UnderlyingImageChangedHandler);

		}

		protected override void Dispose( bool disposing )
		{
			// Teardown runs only for explicit disposal; the timer is stopped and released before
			// the child handlers are detached and components disposed.
			if( disposing )
			{
                // The timer may no longer be valid on systems that call Dispose before closing properly.
                try
                {
                    if (_pleaseWaitTimer != null)
                    {
                        _pleaseWaitTimer.Tick -= new System.EventHandler(this._pleaseWaitTimer_Tick);
                        _pleaseWaitTimer.Stop();
                        _pleaseWaitTimer.Dispose();
                        _pleaseWaitTimer = null;
                    }
                }
                catch (System.NullReferenceException)
                { }  // we  we will attempt an operation on a timer that no longer is valid; just skip it.

                // Removing with a freshly created delegate works because delegate removal matches
                // on target object and method, not on delegate instance.
                this.imaViewer.ImageChanged -= new System.EventHandler(this.imageBoxSelectionBox.UnderlyingImageChangedHandler);
                this.imaViewer.ImageChanged -= new System.EventHandler(this.transparentLabelID.UnderlyingImageChangedHandler);
                this.imaViewer.ImageChanged -= new System.EventHandler(this.imageButtonEdits.UnderlyingImageChangedHandler);
                this.imaViewer.ImageChanged -= new System.EventHandler(this.transparentLabelProduct.UnderlyingImageChangedHandler);

                this.imaViewerSmall.ImageChanged -= new System.EventHandler(this.imageBoxSelectionBox.UnderlyingImageChangedHandler);
                this.imaViewerSmall.ImageChanged -= new System.EventHandler(this.transparentLabelID.UnderlyingImageChangedHandler);
                this.imaViewerSmall.ImageChanged -= new System.EventHandler(this.imageButtonEdits.UnderlyingImageChangedHandler);
                this.imaViewerSmall.ImageChanged -= new System.EventHandler(this.transparentLabelProduct.UnderlyingImageChangedHandler);
              
                this.imageBoxBackground.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxBackground.Click -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxSelectionBox.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxSelectionBox.Click -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxWarning.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxWarning.Click -= new System.EventHandler(this.imaViewer_Click);

                this.imageButtonEdits.Click -= new System.EventHandler(this.imageButtonEdits_Click);

                this.transparentLabelID.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.transparentLabelID.Click -= new System.EventHandler(this.imaViewer_Click);

                this.imaViewer.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.imaViewer.Click -= new System.EventHandler(this.imaViewer_Click);
                // imaViewer_Click takes EventArgs, yet it can be wrapped in a MouseEventHandler
                // because MouseEventArgs derives from EventArgs and method-group conversion allows
                // contravariant parameters.
                this.imaViewer.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);


                this.transparentLabelPleaseWait.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.transparentLabelPleaseWait.Click -= new System.EventHandler(this.imaViewer_Click);

                this.transparentLabelProduct.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.transparentLabelProduct.Click -= new System.EventHandler(this.imaViewer_Click);

                this.imaViewerSmall.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.imaViewerSmall.Click -= new System.EventHandler(this.imaViewer_Click);
                this.imaViewerSmall.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);

                this.imageButtonExtractVideo.Click -= new System.EventHandler(this.imageButtonExtractVideo_Click);

                this.imageBoxVideoGlyph.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.imageBoxVideoGlyph.Click -= new System.EventHandler(this.imaViewer_Click);

                this.transparentLabelVideoTime.DoubleClick -= new System.EventHandler(this.imaViewer_Click);
                this.transparentLabelVideoTime.Click -= new System.EventHandler(this.imaViewer_Click);

				if( components != null )
				{
					components.Dispose();
				}

            }
			// Base disposal runs on both paths, including calls where disposing is false.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxWarning = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageButtonEdits = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabelID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelProduct = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaViewerSmall = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.transparentLabelMakePictures = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelExtractVideo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonExtractVideo = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBoxVideoGlyph = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabelVideoTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // imageBoxBackground
            // 
            this.imageBoxBackground.DatabaseKey = "TN32ImageCellXL.RegularBackground";
            this.imageBoxBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageBoxBackground.Location = new System.Drawing.Point(0, 0);
            this.imageBoxBackground.Name = "imageBoxBackground";
            this.imageBoxBackground.Size = new System.Drawing.Size(180, 203);
            this.imageBoxBackground.TabIndex = 0;
            this.imageBoxBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // imageBoxSelectionBox
            // 
            this.imageBoxSelectionBox.DatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
            this.imageBoxSelectionBox.Location = new System.Drawing.Point(0, 0);
            this.imageBoxSelectionBox.Name = "imageBoxSelectionBox";
            this.imageBoxSelectionBox.Size = new System.Drawing.Size(40, 41);
            this.imageBoxSelectionBox.TabIndex = 1;
            this.imageBoxSelectionBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // imageBoxWarning
            // 
            this.imageBoxWarning.DatabaseKey = "TN32ImageCellXL.WarningGlyph";
            this.imageBoxWarning.Location = new System.Drawing.Point(84, 10);
            this.imageBoxWarning.Name = "imageBoxWarning";
            this.imageBoxWarning.Size = new System.Drawing.Size(20, 18);
            this.imageBoxWarning.TabIndex = 2;
            this.imageBoxWarning.Visible = false;
            this.imageBoxWarning.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // imageButtonEdits
            // 
            this.imageButtonEdits.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Action;
            this.imageButtonEdits.DatabaseKey = "TN32ImageCellXL.EditsEnlargements";
            this.imageButtonEdits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
            this.imageButtonEdits.Hilighted = false;
            this.imageButtonEdits.IdentifierForControl = null;
            this.imageButtonEdits.Location = new System.Drawing.Point(22, 135);
            this.imageButtonEdits.Name = "imageButtonEdits";
            this.imageButtonEdits.SecureLogging = false;
            this.imageButtonEdits.Size = new System.Drawing.Size(118, 54);
            this.imageButtonEdits.StaticContentControl = true;
            this.imageButtonEdits.TabIndex = 7;
            this.imageButtonEdits.Text = "imageButtonEdits";
            this.imageButtonEdits.TextAlignLocked = false;
            this.imageButtonEdits.TextColorKey = null;
            this.imageButtonEdits.TextDatabaseKey = null;
            this.imageButtonEdits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
            this.imageButtonEdits.TextMargin = 0;
            this.imageButtonEdits.TextOpacity = ((byte)(255));
            this.imageButtonEdits.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEdits.TextUseParentText = false;
            this.imageButtonEdits.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEdits.Click += new System.EventHandler(this.imageButtonEdits_Click);
            // 
            // transparentLabelID
            // 
            this.transparentLabelID.DatabaseKey = null;
            this.transparentLabelID.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.transparentLabelID.ForeColor = System.Drawing.Color.White;
            this.transparentLabelID.IdentifierForControl = null;
            this.transparentLabelID.Location = new System.Drawing.Point(120, 8);
            this.transparentLabelID.Name = "transparentLabelID";
            this.transparentLabelID.Size = new System.Drawing.Size(48, 19);
            this.transparentLabelID.StaticContentControl = true;
            this.transparentLabelID.TabIndex = 10;
            this.transparentLabelID.Text = "9999A";
            this.transparentLabelID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.transparentLabelID.TextAlignLocked = true;
            this.transparentLabelID.TextColorKey = "ImageCell.ID";
            this.transparentLabelID.TextDatabaseKey = null;
            this.transparentLabelID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.transparentLabelID.TextMargin = 0;
            this.transparentLabelID.TextOpacity = ((byte)(255));
            this.transparentLabelID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelID.TextUseParentText = true;
            this.transparentLabelID.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelID.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(19, 30);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(138, 138);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 12;
            this.transparentLabelPleaseWait.Text = "label";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = ((byte)(255));
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = true;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            this.transparentLabelPleaseWait.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // transparentLabelProduct
            // 
            this.transparentLabelProduct.DatabaseKey = null;
            this.transparentLabelProduct.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelProduct.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabelProduct.ForeColor = System.Drawing.Color.White;
            this.transparentLabelProduct.IdentifierForControl = null;
            this.transparentLabelProduct.Location = new System.Drawing.Point(4, 171);
            this.transparentLabelProduct.Name = "transparentLabelProduct";
            this.transparentLabelProduct.Size = new System.Drawing.Size(172, 26);
            this.transparentLabelProduct.StaticContentControl = true;
            this.transparentLabelProduct.TabIndex = 13;
            this.transparentLabelProduct.Text = "0-4x6";
            this.transparentLabelProduct.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabelProduct.TextAlignLocked = true;
            this.transparentLabelProduct.TextColorKey = "ImageCell.Quantity";
            this.transparentLabelProduct.TextDatabaseKey = null;
            this.transparentLabelProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
            this.transparentLabelProduct.TextMargin = 0;
            this.transparentLabelProduct.TextOpacity = ((byte)(255));
            this.transparentLabelProduct.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelProduct.TextUseParentText = true;
            this.transparentLabelProduct.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelProduct.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // imaViewerSmall
            // 
            this.imaViewerSmall.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewerSmall.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewerSmall.ForeColor = System.Drawing.Color.White;
            this.imaViewerSmall.Location = new System.Drawing.Point(44, 36);
            this.imaViewerSmall.Name = "imaViewerSmall";
            this.imaViewerSmall.Size = new System.Drawing.Size(94, 94);
            this.imaViewerSmall.TabIndex = 14;
            this.imaViewerSmall.Visible = false;
            this.imaViewerSmall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.LightGray;
            this.imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.LightGray;
            this.imaViewer.Location = new System.Drawing.Point(19, 30);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(138, 138);
            this.imaViewer.TabIndex = 11;
            this.imaViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // transparentLabelMakePictures
            // 
            this.transparentLabelMakePictures.DatabaseKey = "TN6ImageCell.MakePictures";
            this.transparentLabelMakePictures.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelMakePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallPrompt;
            this.transparentLabelMakePictures.ForeColor = System.Drawing.Color.White;
            this.transparentLabelMakePictures.IdentifierForControl = null;
            this.transparentLabelMakePictures.Location = new System.Drawing.Point(230, 578);
            this.transparentLabelMakePictures.Name = "transparentLabelMakePictures";
            this.transparentLabelMakePictures.Size = new System.Drawing.Size(190, 16);
            this.transparentLabelMakePictures.StaticContentControl = true;
            this.transparentLabelMakePictures.TabIndex = 14;
            this.transparentLabelMakePictures.Text = "TN6ImageCell.MakePictures";
            this.transparentLabelMakePictures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelMakePictures.TextAlignLocked = true;
            this.transparentLabelMakePictures.TextColorKey = "ImageCell1.EditsLabel";
            this.transparentLabelMakePictures.TextDatabaseKey = "TN6ImageCell.MakePictures";
            this.transparentLabelMakePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallPrompt;
            this.transparentLabelMakePictures.TextMargin = 0;
            this.transparentLabelMakePictures.TextOpacity = ((byte)(255));
            this.transparentLabelMakePictures.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelMakePictures.TextUseParentText = true;
            this.transparentLabelMakePictures.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelMakePictures.UseMnemonic = false;
            // 
            // transparentLabelExtractVideo
            // 
            this.transparentLabelExtractVideo.DatabaseKey = "TN6ImageCell.Extract";
            this.transparentLabelExtractVideo.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelExtractVideo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.transparentLabelExtractVideo.ForeColor = System.Drawing.Color.White;
            this.transparentLabelExtractVideo.IdentifierForControl = null;
            this.transparentLabelExtractVideo.Location = new System.Drawing.Point(520, 573);
            this.transparentLabelExtractVideo.Name = "transparentLabelExtractVideo";
            this.transparentLabelExtractVideo.Size = new System.Drawing.Size(113, 22);
            this.transparentLabelExtractVideo.StaticContentControl = true;
            this.transparentLabelExtractVideo.TabIndex = 14;
            this.transparentLabelExtractVideo.Text = "TN6ImageCell.Extract";
            this.transparentLabelExtractVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelExtractVideo.TextAlignLocked = true;
            this.transparentLabelExtractVideo.TextColorKey = "ImageCell1.EditsLabel";
            this.transparentLabelExtractVideo.TextDatabaseKey = "TN6ImageCell.Extract";
            this.transparentLabelExtractVideo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Prompt;
            this.transparentLabelExtractVideo.TextMargin = 0;
            this.transparentLabelExtractVideo.TextOpacity = ((byte)(255));
            this.transparentLabelExtractVideo.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelExtractVideo.TextUseParentText = true;
            this.transparentLabelExtractVideo.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelExtractVideo.UseMnemonic = false;
            // 
            // imageButtonExtractVideo
            // 
            this.imageButtonExtractVideo.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Action;
            this.imageButtonExtractVideo.DatabaseKey = "TN32ImageCellXL.ExtractVideo";
            this.imageButtonExtractVideo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
            this.imageButtonExtractVideo.Hilighted = false;
            this.imageButtonExtractVideo.IdentifierForControl = null;
            this.imageButtonExtractVideo.Location = new System.Drawing.Point(22, 135);
            this.imageButtonExtractVideo.Name = "imageButtonExtractVideo";
            this.imageButtonExtractVideo.SecureLogging = false;
            this.imageButtonExtractVideo.Size = new System.Drawing.Size(118, 54);
            this.imageButtonExtractVideo.StaticContentControl = true;
            this.imageButtonExtractVideo.TabIndex = 15;
            this.imageButtonExtractVideo.Text = "imageButtonExtractVideo";
            this.imageButtonExtractVideo.TextAlignLocked = false;
            this.imageButtonExtractVideo.TextColorKey = null;
            this.imageButtonExtractVideo.TextDatabaseKey = null;
            this.imageButtonExtractVideo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
            this.imageButtonExtractVideo.TextMargin = 0;
            this.imageButtonExtractVideo.TextOpacity = ((byte)(255));
            this.imageButtonExtractVideo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonExtractVideo.TextUseParentText = false;
            this.imageButtonExtractVideo.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonExtractVideo.Visible = false;
            this.imageButtonExtractVideo.Click += new System.EventHandler(this.imageButtonExtractVideo_Click);
            // 
            // imageBoxVideoGlyph
            // 
            this.imageBoxVideoGlyph.DatabaseKey = "TN32ImageCellXL.VideoGlyphSmall";
            this.imageBoxVideoGlyph.Location = new System.Drawing.Point(53, 71);
            this.imageBoxVideoGlyph.Name = "imageBoxVideoGlyph";
            this.imageBoxVideoGlyph.Size = new System.Drawing.Size(66, 56);
            this.imageBoxVideoGlyph.TabIndex = 18;
            this.imageBoxVideoGlyph.Visible = false;
            this.imageBoxVideoGlyph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // transparentLabelVideoTime
            // 
            this.transparentLabelVideoTime.DatabaseKey = null;
            this.transparentLabelVideoTime.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelVideoTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabelVideoTime.ForeColor = System.Drawing.Color.White;
            this.transparentLabelVideoTime.IdentifierForControl = null;
            this.transparentLabelVideoTime.Location = new System.Drawing.Point(4, 171);
            this.transparentLabelVideoTime.Name = "transparentLabelVideoTime";
            this.transparentLabelVideoTime.Size = new System.Drawing.Size(172, 19);
            this.transparentLabelVideoTime.StaticContentControl = true;
            this.transparentLabelVideoTime.TabIndex = 19;
            this.transparentLabelVideoTime.Text = "label";
            this.transparentLabelVideoTime.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabelVideoTime.TextAlignLocked = true;
            this.transparentLabelVideoTime.TextColorKey = "ImageCell.Quantity";
            this.transparentLabelVideoTime.TextDatabaseKey = null;
            this.transparentLabelVideoTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
            this.transparentLabelVideoTime.TextMargin = 0;
            this.transparentLabelVideoTime.TextOpacity = ((byte)(255));
            this.transparentLabelVideoTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelVideoTime.TextUseParentText = true;
            this.transparentLabelVideoTime.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelVideoTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_Click);
            // 
            // TN32ImageCellXL
            // 
            this.Controls.Add(this.imageBoxSelectionBox);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.transparentLabelVideoTime);
            this.Controls.Add(this.imageBoxVideoGlyph);
            this.Controls.Add(this.imageButtonExtractVideo);
            this.Controls.Add(this.transparentLabelExtractVideo);
            this.Controls.Add(this.transparentLabelMakePictures);
            this.Controls.Add(this.imageBoxWarning);
            this.Controls.Add(this.imageButtonEdits);
            this.Controls.Add(this.transparentLabelProduct);
            this.Controls.Add(this.transparentLabelID);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.imaViewerSmall);
            this.Controls.Add(this.imageBoxBackground);
            this.Name = "TN32ImageCellXL";
            this.Size = new System.Drawing.Size(180, 203);
            this.ResumeLayout(false);

		}
		#endregion

        //--------- property pane settings ----------------------//

        public string EditsButtonDatabaseKey
        {
            get { return _editsButtonDatabaseKey; }
            set 
            {
                _editsButtonDatabaseKey = value;

                // The key is pushed to the edits button immediately, whatever the current layout.
                this.imageButtonEdits.DatabaseKey = value;
            }
        }

        public string EditsButtonLabelDatabaseKey
        {
            // Reads always return null and assignments are ignored; nothing in this class stores
            // or uses the value.
            get { return null; }
            set { }
        }

        public string RegularBackgroundDatabaseKey
        {
            get { return _regularBackgroundDatabaseKey; }
            set
            {
                _regularBackgroundDatabaseKey = value;

                // Applied at once only in the collapsed layout; when expanded the key is stored
                // and used the next time ExpandedStateChanged runs its expanded branch, which it
                // skips while MinimizedSelection is true.
                if (!_expanded)
                    this.ExpandedStateChanged();
            }
        }

        public string SelectionIconSelectedDatabaseKey
        {
            get { return _selectionIconSelectedDatabaseKey; }
            set 
            {
                _selectionIconSelectedDatabaseKey = value;

                // Swapped in right away only while the cell shows the selected state; otherwise
                // SetQuantityControls applies it once Quantity rises above zero.
                if (_quantity > 0)
                    this.imageBoxSelectionBox.DatabaseKey = _selectionIconSelectedDatabaseKey;
            }
        }

        public string SelectionIconNotSelectedDatabaseKey
        {
            get { return _selectionIconNotSelectedDatabaseKey; }
            set
            {
                _selectionIconNotSelectedDatabaseKey = value;

                // Swapped in right away only while quantity is zero or below; otherwise
                // SetQuantityControls applies it once Quantity drops back to zero or less.
                if (_quantity <= 0)
                    this.imageBoxSelectionBox.DatabaseKey = _selectionIconNotSelectedDatabaseKey;
            }
        }

        public string WarningGlyphDatabaseKey
        {
            get { return _warningGlyphDatabaseKey; }
            set 
            {
                _warningGlyphDatabaseKey = value;

                // The key is written to the glyph only while the warning is hidden; while the
                // warning is visible the setter just stores the new value.
                if (!WarningVisible)
                    this.imageBoxWarning.DatabaseKey = _warningGlyphDatabaseKey;
            }
        }
        #region Property Accessors

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PleaseWaitVisible
        {
            // Write-only: true restarts the delayed blink cycle from the beginning, false hides
            // the label and releases the timer.
            set
            {
                if (value)
                    this.ShowPleaseWaitNotification();
                else
                    this.HidePleaseWaitNotification();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool ToggleMode
        {
            get { return _toggleMode; }
            set
            {
                _toggleMode = value;

                // Re-runs the full layout even when the value is unchanged, unlike Expanded.
                this.ExpandedStateChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseAlternateProductText
        {
            get { return _useAlternateProductText; }
            set
            {
                _useAlternateProductText = value;

                // Alternate text replaces the quantity-and-product caption entirely, so switching
                // it on or off rebuilds the caption immediately.
                this.UpdateProductInfoField();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string AlternateProductText
        {
            get { return _alternateProductText; }
            set
            {
                _alternateProductText = value;

                this.UpdateProductInfoField();
            }
        }



        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool QuantityControlsVisible
        {
            // Always reports false and ignores writes; this cell shows quantity only through the
            // caption text and the selection icon.
            get { return false; }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CellIndex
        {
            get { return _cellIndex; }
            set { _cellIndex = value; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool PictureVisible
        {
            get { return _pictureVisible; }

            set
            {
              
               _pictureVisible = value;
               // At most one viewer is shown: the large one when collapsed, the small one when
               // expanded. Example: picture visible and expanded gives imaViewer hidden and
               // imaViewerSmall shown; picture not visible hides both.
               this.imaViewer.Visible = (_pictureVisible && !_expanded);
               this.imaViewerSmall.Visible = (_pictureVisible && _expanded);

               // The video glyph also needs video mode and ShowVideoGlyph, and appears only over
               // the large, collapsed view.
               imageBoxVideoGlyph.Visible = (_videoMode && _showVideoGlyph && _pictureVisible && !_expanded);
               this.imageBoxVideoGlyph.RefreshBackground();

               // The extract button's Enabled state mirrors PictureVisible, and each change is
               // followed by RefreshBackground on the button.
               if (_pictureVisible)
               {
                   this.imageButtonExtractVideo.Enabled = true;
                   this.imageButtonExtractVideo.RefreshBackground();
               }
               else
               {
                   this.imageButtonExtractVideo.Enabled = false;
                   this.imageButtonExtractVideo.RefreshBackground();
               }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Equal values return early, so re-assigning the current state never re-runs the
                // layout; ToggleMode or MinimizedSelection can be used to force it.
                if (_expanded == value)
                    return;

                _expanded = value;

                this.ExpandedStateChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool WarningVisible
        {
            get { return _warningVisible; }
            set 
            {
                _warningVisible = value;

                // The glyph shows only when the warning is set and the cell is selectable; the
                // Selectable setter re-applies the same rule.
                this.imageBoxWarning.Visible = (_warningVisible && _selectable == true);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Quantity
        {
            get { return _quantity; }
            set 
            {
                _quantity = value;

                // Example: with MaximumQuantity 3, setting 5 stores 3 and raises QuantityChanged;
                // setting 2 stores 2 and raises nothing, so the event signals clamping, not every
                // change. Values below zero are stored as given.
                if ((_maximumQuantity != -1) && (_quantity > _maximumQuantity))
                {
                    _quantity = _maximumQuantity;

                    this.RaiseQuantityChanged();
                }

                // Always refreshes the icon and caption, even when the stored value did not
                // change.
                this.SetQuantityControls();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EditsButtonVisible
        {
            get { return _editsVisible; }
            set
            {
                _editsVisible = value;

                // Visibility is pushed only in the expanded layout, since the collapsed branch of
                // ExpandedStateChanged always hides the button.
                if (this.Expanded == true)
                    this.imageButtonEdits.Visible = _editsVisible;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ProductInfo
        {
            // Reads return the composed caption, which may be the alternate text or the
            // quantity-and-product string, not the key that was assigned.
            get { return transparentLabelProduct.Text ; }
            set 
            {
                _productInfo = value;
                this.UpdateProductInfoField();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Filename
        {
            get { return _filename; }
            set
            {
                // Shares _filename with Title, so either property returns what the other wrote.
                _filename = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ImageID
        {
            get { return transparentLabelID.Text; }
            set { transparentLabelID.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image Picture
        {
            get { return imaViewer.Image ; }
            set 
            {
                // Both viewers get the same source, so switching layouts does not require the
                // picture to be set again.
                imaViewer.PreRenderedImageSource = value;
                imaViewerSmall.PreRenderedImageSource = value;

                // The small viewer's size is unlocked and its top reset to 36, its designer
                // position, while its current X is kept.
                imaViewerSmall.UnlockSize();
                int x = imaViewerSmall.Location.X;
                int y = 36;
                imaViewerSmall.Location = new Point(x, y);

            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Selectable
        {
            get { return _selectable; }
            set 
            {
                _selectable = value;

                this.imageButtonEdits.Enabled = _selectable;
                // The selection icon needs both VideoSelectable and Selectable; the edits button
                // is disabled rather than hidden when not selectable.
                this.imageBoxSelectionBox.Visible = (_videoSelectable == true && _selectable == true);
                this.imageBoxWarning.Visible = (_warningVisible && _selectable == true);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MinimizedSelection
        {
            get { return _minimizedSelection; }
            // Setting re-runs the layout; turning it off while expanded brings back the expanded
            // controls.
            set { _minimizedSelection = value; this.ExpandedStateChanged(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumQuantity
        {
            get { return _maximumQuantity; }
            set 
            {
                _maximumQuantity = value;

                // Lowering the limit below the current quantity clamps it and raises
                // QuantityChanged, e.g. quantity 4 with a new maximum of 2 becomes 2. Setting -1
                // lifts the limit and leaves the quantity as it is.
                if ((_maximumQuantity != -1) && (_quantity > _maximumQuantity))
                {
                    _quantity = _maximumQuantity;

                    this.RaiseQuantityChanged();
                }

                this.SetQuantityControls();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Name
        {
            get { return base.Name; }
            set
            {
                // Outside the designer the name is also copied into Text. This property hides
                // Control.Name rather than overriding it, so code holding the cell as a plain
                // Control sets only the base name, without the Text copy.
                if (!this.DesignMode)
                {
                    this.Text = value;
                }

                base.Name = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool VideoMode
        {
            get { return _videoMode; }
            set
            {
                _videoMode = value;

                // Overwrites the selection icon visibility set by Selectable or VideoSelectable:
                // hidden in video mode, shown otherwise. Unlike PictureVisible, the glyph rule
                // here ignores Expanded, so the next ExpandedStateChanged may change it again.
                imageBoxSelectionBox.Visible = !_videoMode;
                imageBoxVideoGlyph.Visible = (_videoMode && _showVideoGlyph && _pictureVisible);

                this.imageBoxVideoGlyph.RefreshBackground();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool VideoSelectable
        {
            get { return _videoSelectable; }
            set
            {
                _videoSelectable = value;

                // Visibility comes from this flag alone, without Selectable or VideoMode;
                // whichever of Selectable, VideoMode and VideoSelectable ran last decides the
                // icon's visibility.
                this.imageBoxSelectionBox.Visible = (_videoSelectable);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string VideoTime
        {
            get { return transparentLabelVideoTime.Text; }
            set
            {
                transparentLabelVideoTime.Text = value;
                // An empty string hides the time label and any other text shows it, through
                // ShowVideoTimeLabel, so this setter overrides layout-driven visibility until
                // ExpandedStateChanged runs again.
                if (transparentLabelVideoTime.Text.Equals(""))
                    this.ShowVideoTimeLabel = false;
                else
                    this.ShowVideoTimeLabel = true;

            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowProductLabel
        {
            get { return _showProductLabel; }
            set
            {
                _showProductLabel = value;

                // Applied directly whatever the layout; the collapsed branch of
                // ExpandedStateChanged also requires this flag, and the expanded branch hides the
                // caption regardless.
                transparentLabelProduct.Visible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowVideoGlyph
        {
            get { return _showVideoGlyph; }
            set
            {
                _showVideoGlyph = value;

                // Applied directly whatever the layout or video mode; ExpandedStateChanged and
                // PictureVisible recompute the glyph from this flag together with the mode and
                // picture flags.
                imageBoxVideoGlyph.Visible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowVideoTimeLabel
        {
            get { return _showVideoTimeLabel; }
            set
            {
                _showVideoTimeLabel = value;

                // Applied directly; the collapsed branch of ExpandedStateChanged shows the time
                // label only when this flag and video mode are both set.
                transparentLabelVideoTime.Visible = value;
            }
        }

      

        /// <summary>
        /// Gets or sets whether or not the frame surrounding the text should be shown.  
        /// This is useful when specifying the cell as a part of a toggle button.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowFrame
        {
            get { return this.imageBoxBackground.Visible; }
            set 
            {
                // Frame on shows the background and selection icon and sets both labels to the
                // "ImageCell.ID" colour key; frame off hides both and switches the labels to
                // "default". Each label gets RefreshBackground after its key changes.
                if (value)
                {
                    this.imageBoxBackground.Visible = true;
                    this.imageBoxSelectionBox.Visible = true;

                    //Change the 5 pixels of color surronding the text
                    this.transparentLabelID.TextColorKey = "ImageCell.ID";
                    this.transparentLabelID.RefreshBackground();
                    this.transparentLabelProduct.TextColorKey = "ImageCell.ID";
                    this.transparentLabelProduct.RefreshBackground();

                }
                else
                {
                    this.imageBoxBackground.Visible = false;
                    this.imageBoxSelectionBox.Visible = false;

                    //Change the 5 pixels of color surronding the text
                    this.transparentLabelID.TextColorKey = "default";
                    this.transparentLabelID.RefreshBackground();
                    this.transparentLabelProduct.TextColorKey = "default";
                    this.transparentLabelProduct.RefreshBackground();
                }
            }

        }

  
        /// <summary>
        /// Product text Font category setter.
        /// </summary>
        public Velneto.RetailPlatform.Media.TextCategory ProductLabelFontCat
        {
            set
            {
                // Only the product caption's font category changes; the text itself is left for
                // UpdateProductInfoField.
                transparentLabelProduct.FontCategory = value;
            }
        }

        #endregion Property Accessors


		// ***************************************************************
		// *** Events ****************************************************
		// ***************************************************************

		#region QuantityChanged Event

        public event EventHandler QuantityChanged;

        #endregion QuantityChanged Event

        #region Edits Button Clicked Event

        /// <summary>
        /// Raised with null event args when the edits button is clicked while the cell is
        /// selectable.
        /// </summary>
        public event EventHandler EditsButtonClicked;

        #endregion Edits Button Clicked Event

        #region Rotate Button Clicked Event

        public event EventHandler RotateButtonClicked;

        #endregion Rotate Button Clicked Event


        #region ImageCell Touched Event

        /// <summary>
        /// Raised with null event args for clicks and mouse-downs routed to imaViewer_Click from
        /// the viewers, background, labels and glyphs; suppressed while Selectable is false.
        /// </summary>
        public event EventHandler ImageCellTouched;

        #endregion ImageCell Touched Event

        #region MouseIsDown Event

        /// <summary>
        /// Carries a MouseEventArgs whose X and Y are the sending child's Location within the cell,
        /// not the pointer position.
        /// </summary>
        public event EventHandler MouseIsDown;

        #endregion MouseIsDown Event

        #region ExtractVideoButtonClicked Event

        /// <summary>
        /// Raised with null event args when the extract button is clicked while the cell is
        /// selectable.
        /// </summary>
        public event EventHandler ExtractVideoButtonClicked;

        #endregion ExtractVideoButtonClicked Event

        #region PleaseWait

        private void ShowPleaseWaitNotification()
        {
            // Each call restarts the cycle: the label is hidden, any running timer is stopped, and
            // the interval goes back to INITIAL_DELAY.
            this.transparentLabelPleaseWait.Visible = false;

            if (_pleaseWaitTimer != null)
                _pleaseWaitTimer.Stop();

            // The timer is created and subscribed once, then reused across calls until
            // HidePleaseWaitNotification or Dispose releases it.
            if (_pleaseWaitTimer == null)
            {
                _pleaseWaitTimer = new System.Windows.Forms.Timer();
                _pleaseWaitTimer.Tick += new System.EventHandler(this._pleaseWaitTimer_Tick);
            }

            _pleaseWaitTimer.Interval = INITIAL_DELAY;
            _pleaseWaitTimer.Start();
        }

        private void HidePleaseWaitNotification()
        {
            // Hides the label even when no timer exists, then fully releases the timer so the next
            // show starts from a fresh instance.
            this.transparentLabelPleaseWait.Visible = false;

            if (_pleaseWaitTimer != null)
            {
                // The timer may no longer be valid on systems that call Dispose before closing.
                try
                {
                    _pleaseWaitTimer.Stop();
                    _pleaseWaitTimer.Tick -= new System.EventHandler(this._pleaseWaitTimer_Tick);
                    _pleaseWaitTimer.Dispose();
                    _pleaseWaitTimer = null;
                }
                catch (System.NullReferenceException)
                { }  // we  we will attempt an operation on a timer that no longer is valid; just skip it.
            }
        }



        #endregion PleaseWait

        #region Helper Methods

        private void SetQuantityControls()
        {
            // Above zero counts as selected; zero and negative quantities both get the
            // not-selected icon.
            if (_quantity > 0)
                this.imageBoxSelectionBox.DatabaseKey = _selectionIconSelectedDatabaseKey;
            else
                this.imageBoxSelectionBox.DatabaseKey = _selectionIconNotSelectedDatabaseKey;

            // The caption embeds the quantity, so it is rebuilt with every icon update.
            this.UpdateProductInfoField();
        }

        private void UpdateProductInfoField()
        {
            // Look for override first
            if (_useAlternateProductText)
            {
                // Returns before the lookup, so Quantity and ProductInfo leave the caption
                // untouched while alternate text is on.
                transparentLabelProduct.Text = _alternateProductText;
                return;
            }

            // NOTE: transparentLabelProduct.Text is where we will look for combined value ...

            string productInfoString = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_productInfo);
            string quantityString = _quantity.ToString();

            // The quantity and the resolved product text fill the "TN6ImageCell.QuantityProduct"
            // template; e.g. quantity 2 with _productInfo "4x6" passes {"2", lookup of "4x6"}.
            transparentLabelProduct.Text = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("TN6ImageCell.QuantityProduct", new string[] { quantityString, productInfoString });
        }

        private void RaiseQuantityChanged()
        {
            // With no subscribers nothing happens; sender is the cell and the event args are null.
            if (this.QuantityChanged != null)
                this.QuantityChanged(this, null);
        }

        private void RaiseEditsButtonClicked()
        {

            // Edits clicks are dropped while the cell is not selectable, matching the disabled
            // button.
            if(_selectable == false)
                return;
            if (this.EditsButtonClicked != null)
            this.EditsButtonClicked(this, null);
        }

        private void RaiseImageCellTouched()
        {

            // Touches on a non-selectable cell raise nothing.
            if (_selectable == false)
                return;
           
            if (this.ImageCellTouched != null)
                this.ImageCellTouched(this, null);
        }

        private void RaiseMouseIsDown(Control ctrl)
        {
            

            // Builds a MouseEventArgs with no button, zero clicks and zero delta, using the
            // child's Location relative to the cell; e.g. a child at the imaViewer designer
            // position reports (19, 30).
            MouseEventArgs mea = new MouseEventArgs(MouseButtons.None, 0, ctrl.Location.X, ctrl.Location.Y, 0);
            if (this.MouseIsDown != null)
                this.MouseIsDown(this, mea);
        }

        private void RaiseExtractVideoButtonClicked()
        {
           
            // Same selectability gate as the edits button, although the extract button itself is
            // enabled by PictureVisible rather than Selectable.
            if (_selectable == false)
                return;
            if (this.ExtractVideoButtonClicked != null)
                this.ExtractVideoButtonClicked(this, null);
        }

        protected void ExpandedStateChanged()
        {
            // Expanded layout: background key reapplied, small viewer shown per PictureVisible,
            // edits button outside video mode or extract button in it; caption, labels, video
            // glyph and time are hidden, then each of those gets RefreshBackground.
            if (_expanded)
            {
                if (!_minimizedSelection)
                {
                    this.imageBoxBackground.DatabaseKey = _regularBackgroundDatabaseKey;
                    this.transparentLabelProduct.Visible = false;
                    this.imageButtonEdits.Visible = (!_videoMode && _editsVisible);

                    this.imaViewerSmall.Visible = _pictureVisible;
                    this.imaViewer.Visible = false;

                    this.transparentLabelExtractVideo.Visible = false;
                    this.imageButtonExtractVideo.Visible = _videoMode;
                    this.imageBoxVideoGlyph.Visible = false;
                    this.transparentLabelMakePictures.Visible = false;
                    this.transparentLabelVideoTime.Visible = false;

                    this.transparentLabelProduct.RefreshBackground();
                    this.transparentLabelMakePictures.RefreshBackground();
                    this.transparentLabelExtractVideo.RefreshBackground();
                    this.imageBoxVideoGlyph.RefreshBackground();
                    this.transparentLabelVideoTime.RefreshBackground();
                  
                }
              
            }
            else
            {
                // Collapsed layout: caption shows only when not in toggle mode or alternate text
                // is in use, and never in video mode or with ShowProductLabel off. Example:
                // ToggleMode on without alternate text hides the caption.
                this.transparentLabelProduct.Visible = (_toggleMode == false || _useAlternateProductText) && !_videoMode && _showProductLabel;
                this.imageBoxBackground.DatabaseKey = _regularBackgroundDatabaseKey;

                this.imageButtonEdits.Visible = false;
                this.imaViewerSmall.Visible = false;

                this.imaViewer.Visible = _pictureVisible;

                this.imageButtonExtractVideo.Visible = false;
                this.transparentLabelExtractVideo.Visible = false;
                this.transparentLabelMakePictures.Visible = false;
                // The glyph needs video mode, ShowVideoGlyph and a visible picture; the time label
                // needs video mode and ShowVideoTimeLabel.
                this.imageBoxVideoGlyph.Visible = _videoMode && _showVideoGlyph && _pictureVisible;
                this.transparentLabelVideoTime.Visible = (_videoMode && _showVideoTimeLabel);
                this.transparentLabelMakePictures.RefreshBackground();
                this.imageBoxVideoGlyph.RefreshBackground();
                this.transparentLabelVideoTime.RefreshBackground();

                // Only the collapsed branch rebuilds the caption, since the expanded layout hides
                // it.
                this.UpdateProductInfoField();
            }


        
        }

        #endregion Helper Methods

        #region Event Handlers

        private void imageButtonEdits_Click(object sender, EventArgs e)
        {
            this.RaiseEditsButtonClicked();
        }

        /// <summary>
        /// Virtual so a derived cell can change what a touch does; it is attached as the MouseDown
        /// handler of most child controls in InitializeComponent.
        /// </summary>
        protected virtual void imaViewer_Click(object sender, EventArgs e)
        {
           
            this.RaiseImageCellTouched();
        }

        protected virtual void imaViewer_MouseDown(object sender, MouseEventArgs e)
        {
          
            // The event reports this child's position through RaiseMouseIsDown.
            Control ctrl = sender as Control;

            // RaiseMouseIsDown
            this.RaiseMouseIsDown(ctrl);
        }

        private void imageButtonExtractVideo_Click(object sender, EventArgs e)
        {
        
            this.RaiseExtractVideoButtonClicked();
        }

        /// <summary>
        /// The first tick, after INITIAL_DELAY, switches the interval to BLINK_DELAY; every tick
        /// toggles the label. With 1000 and 250 ms the label appears at 1000 ms, hides at 1250,
        /// reappears at 1500, and so on.
        /// </summary>
        void _pleaseWaitTimer_Tick(object sender, EventArgs e)
        {
            // Guards against a tick handled after the field was cleared by
            // HidePleaseWaitNotification or Dispose.
            if (_pleaseWaitTimer == null)
                return;

            // The timer may no longer be valid on systems that call Dispose before closing.
            try
            {
                //set it to blink fast.
                if (_pleaseWaitTimer.Interval == INITIAL_DELAY)
                    _pleaseWaitTimer.Interval = BLINK_DELAY;

                //make it a blink
                transparentLabelPleaseWait.Visible = !transparentLabelPleaseWait.Visible;
            }
            catch (System.NullReferenceException nulle)
            {
                // A NullReferenceException is passed on while the timer field is still set and
                // swallowed once it is null.
                if (_pleaseWaitTimer != null) // trow it, for now, if the timer was valid...
                    throw nulle;

                // otherwise skip it....
            }
        }

        #endregion Event Handlers

        #region IBatchSelectionImageCell Members

        public string Title
        {
            get { return _filename; }
            set { _filename = value; }
        }

        void IBatchSelectionImageCell.Update()
        {
            // Explicit interface implementation forwarding to Control.Update, which paints the
            // control's invalidated areas right away.
            base.Update();
        }

        bool IBatchSelectionImageCell.Visible
        {
            // Explicit interface implementation that reads and writes the base Visible property,
            // so interface callers get plain Control visibility.
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        #endregion
    }
}
