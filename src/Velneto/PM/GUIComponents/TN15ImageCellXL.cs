/*
 * A WinForms user control that draws one image cell: a background frame, a large or small picture
 * viewer, filename and ID labels, a warning glyph, a video glyph and time label, an extract-video
 * button and a blinking "please wait" label. Public property setters show and hide these children
 * by recomputing visibility from shared flags such as _pictureVisible, _expanded, _videoMode,
 * _showVideoGlyph, _selectable and _warningVisible, so what is on screen depends on which setter
 * ran last. Clicks and double-clicks on most children go to imaViewer_Click, which raises
 * ImageCellTouched only while Selectable is true, and the extract button raises
 * ExtractVideoButtonClicked under the same check. Setting PleaseWaitVisible starts a Windows Forms
 * Timer that waits INITIAL_DELAY ms and then toggles the label every BLINK_DELAY ms until it is
 * hidden or the control is disposed. Several interface members return fixed values and discard
 * writes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.GUIComponents
{
    public partial class TN15ImageCellXL : KioskUserControlBase, IBatchSelectionImageCell3, IBatchSelectionImageCell4
    {
        /// <summary>
        /// Pushed into imageBoxWarning.DatabaseKey by the WarningGlyphDatabaseKey setter, and only
        /// while the warning is hidden; the designer starts the image box with the same key.
        /// </summary>
        private String _warningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
        /// <summary>
        /// Read only by ExpandedStateChanged, which applies it to imageBoxBackground in both
        /// states, so a new value shows on the next expanded-state change.
        /// </summary>
        private String _regularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
        private Boolean _warningVisible;
        private Boolean _pictureVisible = true;// by default 
        private Boolean _selectable = true;
        private Int32 _cellIndex;
        private Int32 _quantity;
        /// <summary>
        /// -1 means no cap. Quantity and MaximumQuantity both clamp _quantity to this value
        /// whenever it is not -1.
        /// </summary>
        private Int32 _maximumQuantity = -1;
        /// <summary>
        /// Starts true, but the constructor does not call ExpandedStateChanged, so the designer
        /// layout applies (large viewer shown, small viewer hidden) until a setter recomputes
        /// visibility.
        /// </summary>
        protected Boolean _expanded = true;// Default TN15ImageCellXL should be in the expanded mode
        /// <summary>
        /// Created lazily by ShowPleaseWaitNotification and torn down by HidePleaseWaitNotification
        /// or Dispose; null means no blink cycle is running.
        /// </summary>
        private Timer _pleaseWaitTimer;
        
        /// <summary>
        /// Milliseconds before the please-wait label first appears. The tick handler also compares
        /// Interval to this value to detect the first tick.
        /// </summary>
        protected Int32 INITIAL_DELAY = 1000;
        /// <summary>
        /// Milliseconds between later toggles of the please-wait label.
        /// </summary>
        protected Int32 BLINK_DELAY = 250;

        private Boolean _videoSelectable = true;
        private Boolean _showProductLabel = true;
        private Boolean _showVideoTimeLabel = true;
        private Boolean _showVideoGlyph = true;
        private Boolean _hideProductLabel;
        private Boolean _hideVideoTimeLabel;

        /// <summary>
        /// Builds the children and then subscribes both text labels to imaViewer.ImageChanged.
        /// Dispose removes the same handlers.
        /// </summary>
        public TN15ImageCellXL()
        {
            InitializeComponent();

            //Wire event handlers so the labels follow changes of the underlying image.
            imaViewer.ImageChanged += transparentLabelFilename.UnderlyingImageChangedHandler;
            // Only the large viewer is wired; image changes on imaViewerSmall do not reach the
            // labels.
            imaViewer.ImageChanged += transparentLabelID.UnderlyingImageChangedHandler;
        }

        /// <summary>
        /// Tears down the blink timer first so no Tick reaches children that are being disposed,
        /// then removes every handler added in the constructor or in InitializeComponent. It
        /// disposes components only when disposing is true and the container is non-null.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Remove the event handlers
                try
                {
                    if (_pleaseWaitTimer != null)
                    {
                        // The Tick handler is removed before Stop and Dispose; any
                        // NullReferenceException raised during this teardown is caught and
                        // ignored.
                        _pleaseWaitTimer.Tick -= _pleaseWaitTimer_Tick;
                        _pleaseWaitTimer.Stop();
                        _pleaseWaitTimer.Dispose();
                        _pleaseWaitTimer = null;
                    }
                }
                catch (NullReferenceException)
                {
                    //Ignore this exception because we may have been interrupted
                    // that disposed of this object while the  timer tick event 
                    // handler was processing.

                    // Note that setting _pleaseWaitTimer = null; does not prevent
                    // this exception from occurring.
                }

                //Unwire event handlers.
                imaViewer.ImageChanged -= transparentLabelFilename.UnderlyingImageChangedHandler;
                imaViewer.ImageChanged -= transparentLabelID.UnderlyingImageChangedHandler;

                // Mirrors each Click and DoubleClick subscription made in InitializeComponent,
                // including the extract button's own handler.
                imageBoxBackground.DoubleClick -= imaViewer_Click;
                imageBoxBackground.Click -= imaViewer_Click;
                imageBoxWarning.DoubleClick -= imaViewer_Click;
                imageBoxWarning.Click -= imaViewer_Click;
                transparentLabelFilename.DoubleClick -= imaViewer_Click;
                transparentLabelFilename.Click -= imaViewer_Click;
                transparentLabelID.DoubleClick -= imaViewer_Click;
                transparentLabelID.Click -= imaViewer_Click;
                imaViewer.DoubleClick -= imaViewer_Click;
                imaViewer.Click -= imaViewer_Click;
                imaViewerSmall.DoubleClick -= imaViewer_Click;
                imaViewerSmall.Click -= imaViewer_Click;
                imageButtonExtractVideo.Click -= imageButtonExtractVideo_Click;
                imageBoxVideoGlyph.DoubleClick -= imaViewer_Click;
                imageBoxVideoGlyph.Click -= imaViewer_Click;
                transparentLabelVideoTime.DoubleClick -= imaViewer_Click;
                transparentLabelVideoTime.Click -= imaViewer_Click;

                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Runs for both disposing values, after the managed cleanup above.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Child controls built in InitializeComponent. In WinForms, controls added to Controls
        /// earlier are drawn in front, so the glyphs and text labels are added ahead of the
        /// viewers, and imageBoxBackground, docked to Fill, is added after them.
        /// </summary>
        private TransparentLabel transparentLabelPleaseWait;
        private ImageBox imageBoxBackground;
        private ImageBox imageBoxWarning;
        private TransparentLabel transparentLabelFilename;
        private TransparentLabel transparentLabelID;
        private ImaViewer imaViewer;
        private ImaViewer imaViewerSmall;
        private TransparentLabel transparentLabelMakePictures;
        private TransparentLabel transparentLabelExtractVideo;
        private ImageButton imageButtonExtractVideo;
        private ImageBox imageBoxVideoGlyph;
        private TransparentLabel transparentLabelVideoTime;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxWarning = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabelFilename = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaViewerSmall = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.transparentLabelMakePictures = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelExtractVideo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonExtractVideo = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBoxVideoGlyph = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabelVideoTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // imageBoxBackground
            // 
            this.imageBoxBackground.BackColor = System.Drawing.Color.Black;
            this.imageBoxBackground.DatabaseKey = "TN8ImageCellXL.RegularBackground";
            this.imageBoxBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageBoxBackground.IdentifierForControl = "TN8ImageCellXL.RegularBackground";
            this.imageBoxBackground.Location = new System.Drawing.Point(0, 0);
            this.imageBoxBackground.Margin = new System.Windows.Forms.Padding(0);
            this.imageBoxBackground.Name = "imageBoxBackground";
            this.imageBoxBackground.Size = new System.Drawing.Size(242, 266);
            this.imageBoxBackground.StaticContentControl = false;
            this.imageBoxBackground.TabIndex = 0;
            this.imageBoxBackground.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxBackground.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imageBoxWarning
            // 
            this.imageBoxWarning.DatabaseKey = "TN32ImageCellXL.WarningGlyph";
            this.imageBoxWarning.IdentifierForControl = "TN32ImageCellXL.WarningGlyph";
            this.imageBoxWarning.Location = new System.Drawing.Point(203, 242);
            this.imageBoxWarning.Name = "imageBoxWarning";
            this.imageBoxWarning.Size = new System.Drawing.Size(20, 18);
            this.imageBoxWarning.StaticContentControl = false;
            this.imageBoxWarning.TabIndex = 2;
            this.imageBoxWarning.Visible = false;
            this.imageBoxWarning.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxWarning.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelFilename
            // 
            this.transparentLabelFilename.DatabaseKey = null;
            this.transparentLabelFilename.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelFilename.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellXL;
            this.transparentLabelFilename.ForeColor = System.Drawing.Color.White;
            this.transparentLabelFilename.IdentifierForControl = null;
            this.transparentLabelFilename.Location = new System.Drawing.Point(9, 7);
            this.transparentLabelFilename.Name = "transparentLabelFilename";
            this.transparentLabelFilename.Size = new System.Drawing.Size(136, 26);
            this.transparentLabelFilename.StaticContentControl = true;
            this.transparentLabelFilename.TabIndex = 9;
            this.transparentLabelFilename.Text = "File Name";
            this.transparentLabelFilename.TextAlignLocked = true;
            this.transparentLabelFilename.TextColorKey = "ImageCell.Filename";
            this.transparentLabelFilename.TextDatabaseKey = null;
            this.transparentLabelFilename.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellXL;
            this.transparentLabelFilename.TextMargin = 0;
            this.transparentLabelFilename.TextOpacity = ((byte)(255));
            this.transparentLabelFilename.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelFilename.TextUseParentText = true;
            this.transparentLabelFilename.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelFilename.UseMnemonic = false;
            this.transparentLabelFilename.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelFilename.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelID
            // 
            this.transparentLabelID.DatabaseKey = null;
            this.transparentLabelID.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellXL;
            this.transparentLabelID.ForeColor = System.Drawing.Color.White;
            this.transparentLabelID.IdentifierForControl = null;
            this.transparentLabelID.Location = new System.Drawing.Point(181, 7);
            this.transparentLabelID.Name = "transparentLabelID";
            this.transparentLabelID.Size = new System.Drawing.Size(48, 26);
            this.transparentLabelID.StaticContentControl = true;
            this.transparentLabelID.TabIndex = 10;
            this.transparentLabelID.Text = "9999A";
            this.transparentLabelID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.transparentLabelID.TextAlignLocked = true;
            this.transparentLabelID.TextColorKey = "ImageCell.ID";
            this.transparentLabelID.TextDatabaseKey = null;
            this.transparentLabelID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellXL;
            this.transparentLabelID.TextMargin = 0;
            this.transparentLabelID.TextOpacity = ((byte)(255));
            this.transparentLabelID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelID.TextUseParentText = true;
            this.transparentLabelID.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelID.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelID.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.White;
            this.imaViewer.Location = new System.Drawing.Point(22, 38);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(202, 202);
            this.imaViewer.TabIndex = 11;
            this.imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
            this.imaViewer.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellBold;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(22, 38);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(202, 202);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 12;
            this.transparentLabelPleaseWait.Text = "label";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellBold;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = ((byte)(255));
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = true;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            // 
            // imaViewerSmall
            // 
            this.imaViewerSmall.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewerSmall.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewerSmall.ForeColor = System.Drawing.Color.White;
            this.imaViewerSmall.Location = new System.Drawing.Point(104, 38);
            this.imaViewerSmall.Name = "imaViewerSmall";
            this.imaViewerSmall.Size = new System.Drawing.Size(120, 115);
            this.imaViewerSmall.TabIndex = 14;
            this.imaViewerSmall.Visible = false;
            this.imaViewerSmall.Click += new System.EventHandler(this.imaViewer_Click);
            this.imaViewerSmall.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelMakePictures
            // 
            this.transparentLabelMakePictures.DatabaseKey = "TN6ImageCell.MakePictures";
            this.transparentLabelMakePictures.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelMakePictures.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellActive;
            this.transparentLabelMakePictures.ForeColor = System.Drawing.Color.White;
            this.transparentLabelMakePictures.IdentifierForControl = null;
            this.transparentLabelMakePictures.Location = new System.Drawing.Point(7, 190);
            this.transparentLabelMakePictures.Name = "transparentLabelMakePictures";
            this.transparentLabelMakePictures.Size = new System.Drawing.Size(190, 16);
            this.transparentLabelMakePictures.StaticContentControl = true;
            this.transparentLabelMakePictures.TabIndex = 14;
            this.transparentLabelMakePictures.Text = "TN6ImageCell.MakePictures";
            this.transparentLabelMakePictures.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelMakePictures.TextAlignLocked = true;
            this.transparentLabelMakePictures.TextColorKey = "ImageCell1.EditsLabel";
            this.transparentLabelMakePictures.TextDatabaseKey = "TN6ImageCell.MakePictures";
            this.transparentLabelMakePictures.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellActive;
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
            this.transparentLabelExtractVideo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellNormal;
            this.transparentLabelExtractVideo.ForeColor = System.Drawing.Color.White;
            this.transparentLabelExtractVideo.IdentifierForControl = null;
            this.transparentLabelExtractVideo.Location = new System.Drawing.Point(19, 183);
            this.transparentLabelExtractVideo.Name = "transparentLabelExtractVideo";
            this.transparentLabelExtractVideo.Size = new System.Drawing.Size(113, 22);
            this.transparentLabelExtractVideo.StaticContentControl = true;
            this.transparentLabelExtractVideo.TabIndex = 14;
            this.transparentLabelExtractVideo.Text = "TN6ImageCell.Extract";
            this.transparentLabelExtractVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelExtractVideo.TextAlignLocked = true;
            this.transparentLabelExtractVideo.TextColorKey = "ImageCell1.EditsLabel";
            this.transparentLabelExtractVideo.TextDatabaseKey = "TN6ImageCell.Extract";
            this.transparentLabelExtractVideo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellNormal;
            this.transparentLabelExtractVideo.TextMargin = 0;
            this.transparentLabelExtractVideo.TextOpacity = ((byte)(255));
            this.transparentLabelExtractVideo.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelExtractVideo.TextUseParentText = true;
            this.transparentLabelExtractVideo.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            this.transparentLabelExtractVideo.UseMnemonic = false;
            // 
            // imageButtonExtractVideo
            // 
            this.imageButtonExtractVideo.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.TemplateButton;
            this.imageButtonExtractVideo.DatabaseKey = "TN32ImageCellXL.ExtractVideo";
            this.imageButtonExtractVideo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Gui3ButtonBold;
            this.imageButtonExtractVideo.Hilighted = false;
            this.imageButtonExtractVideo.IdentifierForControl = null;
            this.imageButtonExtractVideo.Location = new System.Drawing.Point(22, 209);
            this.imageButtonExtractVideo.Name = "imageButtonExtractVideo";
            this.imageButtonExtractVideo.SecureLogging = false;
            this.imageButtonExtractVideo.Size = new System.Drawing.Size(118, 54);
            this.imageButtonExtractVideo.StaticContentControl = true;
            this.imageButtonExtractVideo.TabIndex = 15;
            this.imageButtonExtractVideo.Text = "imageButtonExtractVideo";
            this.imageButtonExtractVideo.TextAlignLocked = false;
            this.imageButtonExtractVideo.TextColorKey = null;
            this.imageButtonExtractVideo.TextDatabaseKey = null;
            this.imageButtonExtractVideo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Gui3ButtonBold;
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
            this.imageBoxVideoGlyph.DatabaseKey = "TN6ImageCell.VideoGlyphMedium";
            this.imageBoxVideoGlyph.IdentifierForControl = "TN6ImageCell.VideoGlyphMedium";
            this.imageBoxVideoGlyph.Location = new System.Drawing.Point(89, 106);
            this.imageBoxVideoGlyph.Name = "imageBoxVideoGlyph";
            this.imageBoxVideoGlyph.Size = new System.Drawing.Size(62, 53);
            this.imageBoxVideoGlyph.StaticContentControl = false;
            this.imageBoxVideoGlyph.TabIndex = 18;
            this.imageBoxVideoGlyph.Visible = false;
            this.imageBoxVideoGlyph.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxVideoGlyph.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelVideoTime
            // 
            this.transparentLabelVideoTime.DatabaseKey = "";
            this.transparentLabelVideoTime.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelVideoTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellXL;
            this.transparentLabelVideoTime.ForeColor = System.Drawing.Color.White;
            this.transparentLabelVideoTime.IdentifierForControl = null;
            this.transparentLabelVideoTime.Location = new System.Drawing.Point(30, 244);
            this.transparentLabelVideoTime.Name = "transparentLabelVideoTime";
            this.transparentLabelVideoTime.Size = new System.Drawing.Size(167, 19);
            this.transparentLabelVideoTime.StaticContentControl = true;
            this.transparentLabelVideoTime.TabIndex = 19;
            this.transparentLabelVideoTime.Text = "Label";
            this.transparentLabelVideoTime.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabelVideoTime.TextAlignLocked = true;
            this.transparentLabelVideoTime.TextColorKey = "ImageCell.Quantity";
            this.transparentLabelVideoTime.TextDatabaseKey = "";
            this.transparentLabelVideoTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellXL;
            this.transparentLabelVideoTime.TextMargin = 0;
            this.transparentLabelVideoTime.TextOpacity = ((byte)(255));
            this.transparentLabelVideoTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelVideoTime.TextUseParentText = true;
            this.transparentLabelVideoTime.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelVideoTime.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelVideoTime.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // TN15ImageCellXL
            // 
            this.Controls.Add(this.transparentLabelVideoTime);
            this.Controls.Add(this.imageBoxVideoGlyph);
            this.Controls.Add(this.imageButtonExtractVideo);
            this.Controls.Add(this.transparentLabelID);
            this.Controls.Add(this.transparentLabelFilename);
            this.Controls.Add(this.imageBoxWarning);
            this.Controls.Add(this.imaViewerSmall);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.imageBoxBackground);
            this.Controls.Add(this.transparentLabelMakePictures);
            this.Controls.Add(this.transparentLabelExtractVideo);
            this.Name = "TN15ImageCellXL";
            this.Size = new System.Drawing.Size(242, 266);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Lab Users can designate the apparent text on the Edits button
        /// </summary>
        public String EditsButtonDatabaseKey
        {
            // No edits button exists among this cell's children, so the key always reads back null
            // and writes are discarded.
            get { return null; }
            set { }//do nothing}
        }

        /// <summary>
        /// Lab Users can designate the apparent text on the Edits button's label
        /// </summary>
        public String EditsButtonLabelDatabaseKey
        {
            // Same as EditsButtonDatabaseKey: it reads null and ignores writes.
            get { return null; }
            set { }//do nothing}
        }

        /// <summary>
        /// Lab Users can designate the apparent image on the background when
        /// the image cell is in the "expanded" mode.
        /// </summary>
        public String ExpandedBackgroundDatabaseKey
        {
            // Ignored because ExpandedStateChanged applies _regularBackgroundDatabaseKey in both
            // states.
            get { return null; }
            set { }//do nothing}
        }

        /// <summary>
        /// Lab Users can designate the apparent image on the background when
        /// the image cell is in the "regular" mode.
        /// </summary>
        public String RegularBackgroundDatabaseKey
        {
            // Setting this does not repaint; the value takes effect when ExpandedStateChanged next
            // runs.
            get { return _regularBackgroundDatabaseKey; }
            set { _regularBackgroundDatabaseKey = value; }
        }

        /// <summary>
        /// Lab Users can designate the apparent image of the warning glyph.
        /// </summary>
        public String WarningGlyphDatabaseKey
        {
            get
            {
                return _warningGlyphDatabaseKey;
            }
            set
            {
                // The field is always updated, but imageBoxWarning receives the key here only
                // while WarningVisible is false.
                _warningGlyphDatabaseKey = value;
                if (!WarningVisible)
                {
                    //if the warning is not currently visible, set the image box's DatabaseKey,
                    //otherwise, wait for the volume manager to determine whether to show or hide
                    this.imageBoxWarning.DatabaseKey = this._warningGlyphDatabaseKey;
                }
            }
        }

        /// <summary>
        /// Whether the "Please Wait ..." message is displayed in the center of the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean PleaseWaitVisible
        {
            // Write-only. True restarts the blink cycle from a hidden label with a fresh
            // INITIAL_DELAY on every call; false hides the label and disposes the timer.
            set
            {
                if (value == true)
                {
                    ShowPleaseWaitNotification();
                }
                else
                {
                    HidePleaseWaitNotification();
                }
            }
        }

        /// <summary>
        /// The cell's index.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 CellIndex
        {
            get { return _cellIndex; }
            set { _cellIndex = value; }
        }

        /// <summary>
        /// Describes whether the control is in toggle mode or not.  The default is false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Boolean ToggleMode
        {
            // Backed by _toggleMode, declared in the Software Upgrade region.
            get { return _toggleMode; }
            set { _toggleMode = value; }
        }

        /// <summary>
        /// Changes whether the control is displaying the regular product text
        /// or alternate product text.
        /// This control does not hold any product-specific data.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean UseAlternateProductText
        {
            // Fixed at false; writes are discarded.
            get { return false; }
            set { }//do nothing}
        }

        /// <summary>
        /// Changes the alternate text.
        /// This control does not hold any product-specific data.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String AlternateProductText
        {
            // Always reads as an empty string; writes are discarded.
            get { return ""; }
            set { }//do nothing}
        }

        /// <summary>
        /// Whether the quantity controls are visible or not.
        /// This control does not hold any product-specific data.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean QuantityControlsVisible
        {
            // Fixed at false; writes are discarded.
            get { return false; }
            set { }//do nothing}
        }


        /// <summary>
        /// Whether the center of the control displays a thumbnail picture.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean PictureVisible
        {
            get
            {
                return this._pictureVisible;
            }
            set
            {
                _pictureVisible = value;

                // The large viewer belongs to the regular layout and the small viewer to the
                // expanded layout. For example, with expanded true and picture true,
                // imaViewerSmall shows and imaViewer hides.
                imaViewer.Visible = _pictureVisible && !_expanded;
                imaViewerSmall.Visible = _pictureVisible && _expanded;

                // The video glyph appears only over the large picture: video mode, glyph allowed,
                // picture shown and not expanded.
                imageBoxVideoGlyph.Visible = ((_videoMode == true) && (_showVideoGlyph) && (_pictureVisible == true) && (_expanded == false));
                imageBoxVideoGlyph.RefreshBackground();

                //turn the buttons back on as pictures become visible
                if (_pictureVisible == true)
                {
                    // Only Enabled follows picture visibility here; the button's Visible is
                    // decided by ExpandedStateChanged and VideoMode.
                    imageButtonExtractVideo.Enabled = true;
                    imageButtonExtractVideo.RefreshBackground();
                }
                else
                {//turn the buttons off as pictures become not visible
                    imageButtonExtractVideo.Enabled = false;
                    imageButtonExtractVideo.RefreshBackground();
                }
            }
        }

        /// <summary>
        /// Whether a small warning glyph is displayed in the corner of the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean WarningVisible
        {
            get
            {
                return _warningVisible;
            }
            set
            {
                this._warningVisible = value;

                // The glyph shows only when both the warning and Selectable are true. The
                // Selectable setter applies the same rule, so the order in which the two are set
                // does not matter.
                this.imageBoxWarning.Visible = (this._warningVisible && this._selectable);
            }
        }

        /// <summary>
        /// Gets / Sets the displayed file name (without extension).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String Filename
        {
            get
            {
                return this.transparentLabelFilename.Text;
            }
            set
            {
                // Drops the directory and extension: "photos\IMG_01.jpg" becomes "IMG_01". A null
                // value yields null.
                String str = System.IO.Path.GetFileNameWithoutExtension(value);
                this.transparentLabelFilename.Text = str;
            }
        }

        /// <summary>
        /// Gets / Sets the text of the image ID.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String ImageID
        {
            get
            {
                return this.transparentLabelID.Text;
            }
            set
            {
                this.transparentLabelID.Text = value;
            }
        }

        /// <summary>
        /// Sets the center image.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Picture
        {
            set
            {
                // Both viewers get the same image, so switching between expanded and regular needs
                // no reassignment. The property is write-only.
                this.imaViewer.PreRenderedImageSource = value;
                this.imaViewerSmall.PreRenderedImageSource = value;
            }
        }

        /// <summary>
        /// Whether the user can select the image cell.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean Selectable
        {
            get { return this._selectable; }
            set
            {
                this._selectable = value;

                this.imageBoxWarning.Visible = this._warningVisible && this._selectable;
            }
        }
        //----------------------------------------------------------------
        private Boolean _minimizedSelection;
        /// <summary>
        /// The setter always calls ExpandedStateChanged, even if the value is unchanged. While
        /// expanded and minimized, that call returns early and changes nothing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean MinimizedSelection
        {
            get { return _minimizedSelection; }
            set
            {
                _minimizedSelection = value;

                ExpandedStateChanged();
            }
        }
        //----------------------------------------------------------------

        /// <summary>
        /// Reports whether the image cell is in the "expanded" state.
        /// </summary>
        public Boolean Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                // ExpandedStateChanged runs only on an actual change, so assigning the current
                // value does not refresh the children.
                if (_expanded != value)
                {
                    _expanded = value;

                    ExpandedStateChanged();
                }
            }
        }

        /// <summary>
        /// Updates the controls based on whether the image cell is in the
        /// "regular" or "expanded" state.  The expanded state shows the small
        /// picture and, in video mode, the extract video button.
        /// </summary>
        private void ExpandedStateChanged()
        {
            // Regular state: the large viewer is shown, the extract controls are hidden, and the
            // video glyph and time label follow their flags. The time label uses
            // _showVideoTimeLabel, which VideoTime sets from whether its text is empty.
            if (_expanded == false)
            {
                this.imageBoxBackground.DatabaseKey = _regularBackgroundDatabaseKey;

                this.imaViewerSmall.Visible = false;
                this.imaViewer.Visible = this._pictureVisible;

                this.imageButtonExtractVideo.Visible = false;
                this.transparentLabelExtractVideo.Visible = false;
                this.transparentLabelMakePictures.Visible = false;

                this.imageBoxVideoGlyph.Visible = ((_videoMode == true) && (_showVideoGlyph) && (_pictureVisible == true));
                this.transparentLabelVideoTime.Visible = ((_videoMode == true) && (_showVideoTimeLabel));

                transparentLabelMakePictures.RefreshBackground();
                imageBoxVideoGlyph.RefreshBackground();
                transparentLabelVideoTime.RefreshBackground();
            }
            else
            {
                // Returns before touching any child or refreshing, so every child keeps whatever
                // visibility it had before.
                if (_minimizedSelection)
                {
                    return;
                }
                else
                {
                    imageBoxBackground.DatabaseKey = _regularBackgroundDatabaseKey;

                    this.imaViewerSmall.Visible = this._pictureVisible;
                    this.imaViewer.Visible = false;

                    //the expanded state shows these
                    this.imageButtonExtractVideo.Visible = this._videoMode;
                    this.transparentLabelExtractVideo.Visible = false;
                    this.transparentLabelMakePictures.Visible = false;

                    this.imageBoxVideoGlyph.Visible = false;
                    this.transparentLabelVideoTime.Visible = false;
                }

                // The transparent children are repainted after their visibility changes so their
                // backgrounds match the new layout.
                transparentLabelMakePictures.RefreshBackground();
                transparentLabelExtractVideo.RefreshBackground();
                imageBoxVideoGlyph.RefreshBackground();
                transparentLabelVideoTime.RefreshBackground();
            }
        }//end ExpandedStateChanged()

        /// <summary>
        /// Gets / Sets the number of copies that the user intends to print of this particular
        /// image.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 Quantity
        {
            get { return this._quantity; }
            set
            {
                // Clamps to the cap when one is set. With MaximumQuantity 4, setting 6 stores 4;
                // with -1, 6 is kept. Values below zero are not checked.
                this._quantity = value;
                {
                    if ((this._maximumQuantity != -1) && (this._quantity > this._maximumQuantity))
                        this._quantity = this._maximumQuantity;
                }
            }
        }

        public String ProductInfo
        {
            set { }
            get { return null; }
        }

        /// <summary>
        /// Gets / Sets the limit on the maximum number of copies that the user can spec.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 MaximumQuantity
        {
            get
            {
                return this._maximumQuantity;
            }
            set
            {
                // Lowering the cap clamps the current quantity: quantity 5 with the cap set to 2
                // becomes 2. Raising the cap later does not restore 5.
                this._maximumQuantity = value;

                if ((this._maximumQuantity != -1) && (this._quantity > this._maximumQuantity))
                {
                    this._quantity = this._maximumQuantity;
                }
            }
        }

        public Boolean EditsButtonVisible
        {
            // Always false; writes are discarded.
            get { return false; }
            set { }//do nothing}
        }

        private void RaiseEditsButtonClicked()
        {
            //not applicable in this image cell type
        }


        #region IMediaControls interface implementations

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new String Name
        {
            get { return base.Name; }
            set
            {
                // Outside the designer the new name is also copied into Text, before base.Name is
                // set.
                if (!this.DesignMode)
                    this.Text = value;
                base.Name = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised by RaiseImageCellTouched with sender this and null EventArgs, so handlers must
        /// not read e.
        /// </summary>
        public event EventHandler ImageCellTouched;

        public event EventHandler QuantityChanged;

        public event EventHandler EditsButtonClicked;

        public event EventHandler RotateButtonClicked;

        /// <summary>
        /// Raised by RaiseExtractVideoButtonClicked with this and null EventArgs, only while
        /// Selectable is true.
        /// </summary>
        public event EventHandler ExtractVideoButtonClicked;
        #endregion

        private void ShowPleaseWaitNotification()
        {
            // Hiding the label first makes each call start from a hidden state, even mid-blink.
            transparentLabelPleaseWait.Visible = false;

            // An existing timer is stopped and reused rather than replaced, so its Tick handler is
            // never subscribed twice.
            if (_pleaseWaitTimer != null)
                _pleaseWaitTimer.Stop();

            if (_pleaseWaitTimer == null)
            {
                _pleaseWaitTimer = new Timer();
                _pleaseWaitTimer.Tick += new EventHandler(_pleaseWaitTimer_Tick);
            }

            // Resetting the interval makes the first toggle wait the full initial delay. A call at
            // t=0 shows the label at 1000 ms, hides it at 1250 ms, shows it at 1500 ms, and so on.
            _pleaseWaitTimer.Interval = INITIAL_DELAY;
            _pleaseWaitTimer.Start();

        }//end ShowPleaseWaitNotification ()

        private void HidePleaseWaitNotification()
        {
            // The label is hidden whether or not a timer exists, so calling this twice is
            // harmless.
            transparentLabelPleaseWait.Visible = false;

            if (_pleaseWaitTimer != null)
            {
                try
                {
                    _pleaseWaitTimer.Stop();
                    // Removal with a new delegate works because delegates compare equal by target
                    // and method.
                    _pleaseWaitTimer.Tick -= new System.EventHandler(_pleaseWaitTimer_Tick);
                    _pleaseWaitTimer.Dispose();
                    // Clearing the field makes the next ShowPleaseWaitNotification build a fresh
                    // timer, and makes a late Tick return early.
                    _pleaseWaitTimer = null;
                }
                catch (NullReferenceException)
                {
                    //Ignore this exception because we may have been interrupted
                    // that disposed of this object while the  timer tick event 
                    // handler was processing.

                    // Note that setting _pleaseWaitTimer = null; does not prevent
                    // this exception from occurring.
                }
            }
        }//end HidePleaseWaitNotification ()


        private void RaiseImageCellTouched()
        {
            // Unselectable cells swallow touches; with no subscribers nothing is raised.
            if (this.Selectable == false)
                return;
            if (ImageCellTouched != null)
            {
                ImageCellTouched(this, null);
            }
        }

        private void RaiseExtractVideoButtonClicked()
        {
            // Same Selectable check as RaiseImageCellTouched, so an unselectable cell ignores the
            // extract button too.
            if (this.Selectable == false)
                return;
            if (ExtractVideoButtonClicked != null)
            {
                ExtractVideoButtonClicked(this, null);
            }

        }

        /// <summary>
        /// Shared handler for both Click and DoubleClick on the background, warning glyph, labels,
        /// both viewers, video glyph and time label.
        /// </summary>
        private void imaViewer_Click(object sender, EventArgs e)
        {
            RaiseImageCellTouched();
        }

        private void imageButtonExtractVideo_Click(object sender, EventArgs e)
        {
            RaiseExtractVideoButtonClicked();
        }

        private void _pleaseWaitTimer_Tick(object sender, EventArgs e)
        {
            // A tick queued before HidePleaseWaitNotification or Dispose cleared the field does
            // nothing.
            if (_pleaseWaitTimer == null)
                return;

            try
            {
                // Only the first tick sees INITIAL_DELAY; it switches to BLINK_DELAY so later
                // toggles come faster.
                if (_pleaseWaitTimer.Interval == INITIAL_DELAY)
                    _pleaseWaitTimer.Interval = BLINK_DELAY;

                // Each tick flips the label, producing the blink.
                this.transparentLabelPleaseWait.Visible = !transparentLabelPleaseWait.Visible;
            }
            catch (NullReferenceException ex)
            {
                //Ignore this exception because we may have been interrupted
                // that disposed of this object while the  timer tick event 
                // handler was processing.

                // Note that setting _pleaseWaitTimer = null; does not prevent
                // this exception from occurring.
                if (_pleaseWaitTimer != null)
                    throw ex;
            }
        }

        #region Software Upgrade

        /// <summary>
        /// Shares transparentLabelFilename with Filename, but writes the text as given, without
        /// stripping a directory or extension.
        /// </summary>
        public String Title
        {
            get
            {
                return this.transparentLabelFilename.Text;
            }
            set
            {
                this.transparentLabelFilename.Text = value;
            }
        }

        /// <summary>
        /// Explicit interface members forward to the base control's Update and Visible.
        /// </summary>
        void IBatchSelectionImageCell.Update()
        {
            base.Update();
        }

        Boolean IBatchSelectionImageCell.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// Protected, so derived classes can read or change the toggle state directly.
        /// </summary>
        protected Boolean _toggleMode;

        #endregion

        private Boolean _videoMode = false;//default 
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean VideoMode
        {
            get
            {
                return _videoMode;
            }

            set
            {
                _videoMode = value;
                // Same glyph rule as PictureVisible: video mode, glyph allowed, picture shown and
                // not expanded.
                imageBoxVideoGlyph.Visible = ((_videoMode == true) && (_showVideoGlyph == true) && (_pictureVisible == true) && (_expanded == false));
                // For example, with video mode on and expanded false, the time label shows unless
                // _hideVideoTimeLabel is set.
                transparentLabelVideoTime.Visible = ((_videoMode == true) && (_hideVideoTimeLabel == false) && (_expanded == false));
                // The button is touched only when the expanded layout is active, matching the
                // early return in ExpandedStateChanged for minimized selection.
                if ((_expanded == true) && (_minimizedSelection == false))
                    imageButtonExtractVideo.Visible = _videoMode;

                imageBoxVideoGlyph.RefreshBackground();
                transparentLabelVideoTime.RefreshBackground();
            }
        }//end public Boolean VideoMode ()

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean VideoSelectable
        {
            get { return _videoSelectable; }
            set { _videoSelectable = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String VideoTime
        {
            get { return transparentLabelVideoTime.Text; }
            set
            {
                transparentLabelVideoTime.Text = value;
                // An empty time hides the label and any other text shows it. ShowVideoTimeLabel
                // sets Visible directly, so a non-empty time shows the label regardless of
                // VideoMode or Expanded until one of those setters recomputes it.
                if (transparentLabelVideoTime.Text.Equals(""))
                {
                    ShowVideoTimeLabel = false;
                }
                else
                {
                    ShowVideoTimeLabel = true;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean ShowProductLabel
        {
            get { return _showProductLabel; }
            set { _showProductLabel = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean ShowVideoGlyph
        {
            get { return _showVideoGlyph; }

            set
            {
                _showVideoGlyph = value;
                // Recomputed with the same four-flag rule used by VideoMode and PictureVisible.
                imageBoxVideoGlyph.Visible = ((_videoMode == true) && (_showVideoGlyph == true) && (_pictureVisible == true) && (_expanded == false));
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean ShowVideoTimeLabel
        {
            get { return _showVideoTimeLabel; }

            set
            {
                _showVideoTimeLabel = value;
                // Sets Visible directly, without checking video mode or the expanded state.
                this.transparentLabelVideoTime.Visible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean ShowFrame
        {
            // Reads back the background box's visibility, so the frame and this property cannot
            // disagree.
            get { return this.imageBoxBackground.Visible; }

            set
            {
                // Besides hiding the frame, the ID label's colour key switches between
                // "ImageCell.ID" and "default", and the label is repainted so the new colour shows
                // at once.
                if (value == true)
                {
                    this.imageBoxBackground.Visible = true;
                    transparentLabelID.TextColorKey = "ImageCell.ID";
                    transparentLabelID.RefreshBackground();
                }
                else
                {
                    this.imageBoxBackground.Visible = false;
                    transparentLabelID.TextColorKey = "default";
                    transparentLabelID.RefreshBackground();
                }
            }
        }
    }
}
