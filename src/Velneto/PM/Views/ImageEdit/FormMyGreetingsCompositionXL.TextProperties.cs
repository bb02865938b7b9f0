/*
 * Provides the text, layer-order and video members of the composition form. Text justification and
 * all video and thumbnail queries are forwarded to MyController and MyController2. Most numeric
 * and caption members return fixed values and discard assignments. Rotation and reordering act on
 * the layer selected in currentEditor, and each reorder then refreshes the panel buttons. Picking
 * a video thumbnail first leaves the form, then stores the chosen index on the controller, and
 * only then hands extraction to MyController2.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Windows.Forms;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.GUIComponentsXL;
    using Velneto.PM.Views.Keyboards;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;

    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {
        /// <summary>
        /// Reads and writes go straight to MyController, so the form keeps no justification value
        /// of its own.
        /// </summary>
        public Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2
        {
            get
            {
                return MyController.Justification2;
            }
            set
            {
                MyController.Justification2 = value;
            }
        }



        /// <summary>
        /// Always reads 0 and drops any assigned value, so a caller that sets a colour number reads
        /// back 0.
        /// </summary>
        public int CurrentColorNum
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Reads null and ignores writes; Justification2 carries the controller's justification
        /// value.
        /// </summary>
        public IEditParameter Justification
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// With MinColorNum at 0, the colour numbers run from 0 to 15.
        /// </summary>
        public int MaxColorNum
        {
            get { return 15; }
        }

        public int MinColorNum
        {
            get { return 0; }
        }

        // TextEdit panel

        public int MaxFontNum
        {
            // With MinFontNum at 0, the font numbers run from 0 to 10; CurrentFontNum always reads
            // 0, the lower bound.
            get { return 10; }
        }

        public int MinFontNum
        {
            get { return 0; }
        }

        public int CurrentFontNum
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// This property and the position, bound and pan properties below all read 0.0 and discard
        /// assigned values, so setting XLoc to 5.0 and reading it back gives 0.0.
        /// </summary>
        public double XLoc
        {
            get { return 0.0; }
            set { }
        }

        public double xLocation
        {
            get { return 0.0; }
            set { }
        }

        public double yLocation
        {
            get { return 0.0; }
            set { }
        }

        public double YLoc
        {
            get { return 0.0; }
            set { }
        }

        public double MaxX
        {
            get { return 0.0; }
            set { }
        }

        public double MinX
        {
            get { return 0.0; }
            set { }
        }

        public double MaxY
        {
            get { return 0.0; }
            set { }
        }

        public double MinY
        {
            get { return 0.0; }
            set { }
        }

        public double PanAmt
        {
            get { return 0.0; }
            set { }
        }

        public double maxXLoc
        {
            get { return 0.0; }
            set { }
        }

        public double minXLoc
        {
            get { return 0.0; }
            set { }
        }

        public double maxYLoc
        {
            get { return 0.0; }
            set { }
        }

        public double minYLoc
        {
            get { return 0.0; }
            set { }
        }

        /// <summary>
        /// Caption and CaptionSoFar both read an empty string and ignore writes.
        /// </summary>
        public string Caption
        {
            get { return ""; }
            set { }
        }

        public string CaptionSoFar
        {
            get { return ""; }
            set { }
        }

        public void RotateText()
        {
            try
            {
                // GetLayerInfo fills the form's shared fields editorTag, x, y, scale and angle by
                // reference from the selected layer; only angle is changed before it is written
                // back.
                currentEditor.GetLayerInfo(currentEditor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);

                // Adds a quarter turn and wraps at 360, so 0 becomes 90 and 270 becomes 0.
                angle = (angle + 90) % 360;
                currentEditor.SetLayerAngle(currentEditor.SelectedLayerIndex, angle);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller carries on as if the
                // rotation had returned normally.
                _logger.LogErr("Error Rotating text {0}", e.ToString());
            }
        }

        public void MoveDown()
        {
            // Each of the four move methods shifts the selected layer in one direction and then
            // calls UpdatePanelButtons so the panel reflects the new order; MoveDown uses Backward
            // and MoveUp uses Forward.
            currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Backward);

            UpdatePanelButtons();
        }

        public void MoveUp()
        {
            currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Forward);

            UpdatePanelButtons();
        }

        public void MoveRight()
        {
            // MoveRight sends the selected layer ToBack, while MoveLeft sends it ToFront.
            currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.ToBack);

            UpdatePanelButtons();
        }

        public void MoveLeft()
        {
            currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.ToFront);

            UpdatePanelButtons();
        }

        /// <summary>
        /// Determines whether the specified image index is a video source.
        /// </summary>
        /// <param name="index">The picture index (1-based)</param>
        /// <returns>
        /// 	<c>true</c> if the specified index is a index video source; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVideoSource(int index)
        {
            // The index is passed unchanged to MyController2, and its answer is returned.
            return MyController2.IsVideoSource(index);
        }

        /// <summary>
        /// Determines if Frame extraction is supported for video.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>
        /// 	<c>true</c> if frame extraction is supported for the specified index; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVideoFrameExtractionSupported(int index)
        {
            return MyController2.IsVideoFrameExtractionSupported(index);
        }

        public bool IsVideoSelectable
        {
            get
            {
                return MyController2.IsVideoSelectable;
            }
        }

        /// <summary>
        /// Gets the video time for the specified picture.
        /// </summary>
        /// <returns></returns>
        public string VideoTime(int index)
        {
            return MyController2.VideoTime(index);
        }

        /// <summary>
        /// Extracts the video thumbnail clicked.
        /// </summary>
        /// <param name="index">The 1-based selected index.</param>
        public void ExtractVideoThumbnailClicked(int index)
        {
            // The form's leave step runs before the index and popup flag are set on the
            // controllers, and before extraction starts.
            LeavingForm(true);
            InitialDisplayImageIndex = index;  // set this before passing in the controller...
            // Sets the controller flag that opens the pictures panel automatically when the form
            // is entered again.
            MyController.AutoPopupPicturesPanelOnEntry = true;
            MyController2.ExtractVideoThumbnailClicked(index);
        }

        /// <summary>
        /// Gets or sets the initial display image index.
        /// </summary>
        /// <value>The display image index.</value>
        public int InitialDisplayImageIndex
        {
            get
            {
                // The value is kept on MyController2, so the index set in
                // ExtractVideoThumbnailClicked is the one its extraction call sees.
                return MyController2.InitialDisplayImageIndex;
            }
            set
            {
                MyController2.InitialDisplayImageIndex = value;
            }
        }

        public int NumberOfSelectableThumbnails
        {
            get
            {
                return MyController2.NumberOfSelectableThumbnails;
            }
        }

        /// <summary>
        /// Because the field is static, one lock object is shared by every instance of this form.
        /// </summary>
        private static object _renderLock = new object();
        /// <summary>
        /// A private delegate type that takes a single bool working flag.
        /// </summary>
        private delegate void HelperDelegate(bool working);
    }
}
