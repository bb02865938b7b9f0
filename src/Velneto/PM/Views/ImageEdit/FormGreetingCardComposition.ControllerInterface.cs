/*
 * Holds part of the greeting-card composition form: a record type for one layer edit, a check on
 * whether the selected text layer may grow, two start-over error dialogs, button click handlers,
 * rendering delegate types with a shared lock, and the two controller interfaces the form talks
 * to. CanEnlargeSelectedLayer combines three sources: the editor's selected layer, the first text
 * box of the selected input hole, and the controller's application-wide font ceiling. It answers
 * with a yes or no. Both error dialogs share the _renderErrorDialog field, so while it is set
 * neither dialog appears again. The start-over and previous handlers drop clicks while ViewBusy is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;
using Thread = System.Threading.Thread;
using System.Threading;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormGreetingCardComposition : KpkFormBase, IMorePicturesPanel,
                                    IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3,
                                    IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget,
                                    ITextEditPanel, IEditPicturePanel, IProvideFontNameList

    {
        #region [ Class LayerChangedEvent ]

        /// <summary>
        /// Bundles one edit to a composition layer: which layer, its display tag, what kind of
        /// change it was, and two numbers that go with the change.
        /// </summary>
        private class LayerChangedEvent
        {
            /// <summary>
            /// The 0-based index of the layer that was being edited when the edit came in.
            /// </summary>
            /// <remarks><para>
            /// This a 0-based index into the EpxImageCompositionObject object, which contains
            /// the background/template layer and every editable layer. The background layer
            /// is layer index 0.
            /// </para></remarks>
            public int layerIndex;

            /// <summary>
            /// If the editable layer in question is a textbox, then this is its ResourceId
            /// for display.
            /// </summary>
            public object tag;

            /// <summary>
            /// A description of what was changed - position, angle, or size,
            /// </summary>
            public ImaCompositionEditor.LayerChangeMode whatChanged;

            /// <summary>
            /// Two numbers stored exactly as passed to the constructor; which quantity each holds
            /// depends on the caller.
            /// </summary>
            public double val1, val2;

            /// <summary>
            /// Copies each argument into the field of the same name without any checks, so any
            /// index, a null tag or any double value is kept as given.
            /// </summary>
            public LayerChangedEvent(int layerIndex, object tag, 
                                    ImaCompositionEditor.LayerChangeMode whatChanged, 
                                    double val1, double val2)
            {
                this.layerIndex = layerIndex;
                this.tag = tag;
                this.whatChanged = whatChanged;  
                this.val1 = val1;
                this.val2 = val2;
            }
        }
        #endregion
        #region [ Implementation of IController Testing ]

        /// <summary>
        /// Determine whether the selected layer can be enlarged in response to the
        /// Plus key being pressed.  This requires either that it is a plus sign textbox, 
        /// that it is a fixed size, and that there is room to expand the text.
        /// </summary>
        /// <returns>Whether or not this selected layer can be expanded by plus</returns>
        private bool CanEnlargeSelectedLayer()
        {
            // Holds the answer that is returned; it starts false, so a selected layer that is not
            // a text box falls through to false.
            bool canShrink = false;
            // A negative selected index means no layer is selected, so there is nothing to
            // enlarge.
            if (this.CompositionEditor.SelectedLayerIndex < 0)
            {
                return false;
            }

            // Only text box layers can grow; for any other layer type the method returns the
            // initial false.
            if ( this.SelectedEditableLayer is ILayeredTextBoxProperties )
            {
                ILayeredTextBoxProperties layer   
                    = ( ILayeredTextBoxProperties ) this.SelectedEditableLayer;

                // The size limits come from the first text box of the selected input hole, not
                // from the layer itself.
                ITextBoxCollection inputTbc 
                    = this.SelectedInputHole.Input as ITextBoxCollection;
                ITextBox inputTb = inputTbc[ 0 ];

                // A read-only font size means the user may not resize this text at all, whatever
                // room is left.
                if ( inputTb.FontSizeReadOnly )
                {
                    return false;
                }

                float? maxfontsize;
                // Without a layer maximum there is no upper bound to compare against, so the
                // problem is logged with the card content id and growth is refused.
                if ( !( layer.FontPointSizeMax.HasValue ) )
                {
                    this._logger.LogErr ( 
"CanEnlargeSelectedLayer encountered null FontPointSizeMax, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ",
                        layer.FontPointSize.ToString(),
                        this.CurrentCardFace.MyCard.CardContent.Id.ToString() );
                    return false;
                }

                // The usable ceiling is the smaller of two limits: the largest size the box height
                // allows and the layer's own maximum. Example: height limit 40.7 and layer maximum
                // 48 give 40.7.
                maxfontsize 
                    = ( inputTb.MaxFontSizeForHeight < (float)layer.FontPointSizeMax ) 
                    ? inputTb.MaxFontSizeForHeight : ( layer.FontPointSizeMax ) ;
                // Rounds down to a whole point size, so 40.7 becomes 40.
                maxfontsize = (float)Math.Floor ( (double)maxfontsize );
                // Caps the result at the application-wide ceiling. With the value 40 from above
                // and an application maximum of 36, the ceiling becomes 36.
                if ( maxfontsize > MyController.ApplicationMaxFontSize )
                {
                    maxfontsize = (float)MyController.ApplicationMaxFontSize;
                }


                // A best-fit size, when present, decides the answer before the fixed-size flag is
                // looked at.
                if ( layer.FontPointSizeBestFit.HasValue )
                {
                    // Growth needs the best-fit size to be strictly below the ceiling. With a
                    // ceiling of 36, best fit 35 allows it and best fit 36 does not.
                    if (layer.FontPointSizeBestFit < maxfontsize )
                    {
                        canShrink = true;
                    }
                    else
                    {
                        canShrink = false;
                    }
                }
                else if ( layer.UseFixedTextSize )
                {
                    // Fixed-size text needs more than 2 points of headroom. With a ceiling of 36,
                    // size 33 passes (35 < 36) but size 34 fails (36 < 36 is false).
                    if ( layer.FontPointSize + 2f < maxfontsize )
                    {
                        canShrink = true;
                    }
                    else
                    {
                        canShrink = false;
                    }
                }
                else
                {
                    // Text that has no best-fit size and is not fixed size cannot be enlarged.
                    canShrink = false;
                }
            }
            return canShrink;
        }


        #endregion // [ Implementation of IController ]

        #region [ Show Dialogs ]

        /// <summary>
        /// Shows a modal start-over alert about image preparation and then starts over. The
        /// message, button label and background are looked up by database keys.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            // The dialog is built and shown only while the shared field is null; once it is set, a
            // later call does nothing.
            if ( null == this._renderErrorDialog )
            {
                this._renderErrorDialog = new KioskMessageBox ();
                this._renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                this._renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                // Auto-dismiss settings point at button 0, which is the only button listed in
                // ButtonDatabaseKeys.
                this._renderErrorDialog.AutoDismissButtonIndex = 0;
                this._renderErrorDialog.AutoDismissSeconds = 0;
                this._renderErrorDialog.MessageDatabaseKey = "GreetingCard.ProblemPreparingImages";
                this._renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                // Setting Owner ties the dialog to this form, so it stays in front of the form
                // while it is open.
                this._renderErrorDialog.Owner = this;
                // ShowDialog blocks until the dialog closes, so the start over below runs only
                // after the user has dismissed it.
                this._renderErrorDialog.ShowDialog ();
                // Start over runs however the dialog was closed, because there is only one choice
                // offered.
                this.HandleStartOver ();
            }
        }


        /// <summary>
        /// Same flow as the image-problem dialog but with the message key for a card that could not
        /// be displayed. It shares the same field, so whichever dialog appears first blocks the
        /// other.
        /// </summary>
        private void ShowProblemWithCardDialog()
        {
            if ( null == this._renderErrorDialog )
            {
                this._renderErrorDialog = new KioskMessageBox ();
                this._renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                this._renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                this._renderErrorDialog.AutoDismissButtonIndex = 0;
                this._renderErrorDialog.AutoDismissSeconds = 0;
                this._renderErrorDialog.MessageDatabaseKey = "MyGreetings.CouldNotDisplayCard";
                this._renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                this._renderErrorDialog.Owner = this;
                this._renderErrorDialog.ShowDialog ();
                this.HandleStartOver ();
            }
        }


        #endregion // [ Show Dialogs ]

        #region [ Helpers ]

        /// <summary>
        /// Delegate type taking a single bool named working.
        /// </summary>
        private delegate void HelperDelegate ( bool working );

        #endregion

        #region [ CreativesLoadedHandler ]

        /// <summary>
        /// Parameterless callback type used by the CreativesLoaded event that IController exposes.
        /// </summary>
        public delegate void CreativesLoadedHandler ();

        #endregion

        #region [ Event handlers ]

        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            // Clicks that arrive while the view is busy are ignored rather than queued.
            if (this.ViewBusy)
            {
                return;
            }
            this.HandleStartOver();
        }

        private void previousButton_Click(object sender, System.EventArgs e)
        {
            if (this.ViewBusy)
            {
                return;
            }
            this.HandlePrevious();
        }

        /// <summary>
        /// Unlike start over and previous, this handler does not check ViewBusy here before calling
        /// HandleAction.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            this.HandleAction ();
        }

        #endregion

        #region [ Rendering Delegates ]

        /// <summary>
        /// Callback signature carrying the page, card face, hole index and the image for that hole.
        /// </summary>
        public delegate void ImageReadyHandler ( int page, IGreetingCardFace cardFace, int holeIndex, Image img );
        /// <summary>
        /// Same parameter list as ImageReadyHandler, declared as a separate type for page previews.
        /// </summary>
        public delegate void PagePreviewReadyHandler ( int page, IGreetingCardFace cardFace, int holeIndex, Image img );
        public delegate void WritableImageRenderedHandler();

        /// <summary>
        /// Because it is static, a single lock object is shared by every instance of this form.
        /// </summary>
        private static Object _renderLock = new Object();

        #endregion // [ Rendering Delegates ]

        #region [ Interface IController ]

        /// <summary>
        /// Contract that the form's controller fulfills. It supplies font data, enable flags for
        /// each text tool, the current color, font and justification, card face and layer state,
        /// hole queries, picture-edit commands and the entry and exit steps.
        /// CanEnlargeSelectedLayer reads its ApplicationMaxFontSize through MyController.
        /// </summary>
        public interface IController
        {
            #region [ String List Data Source ]

            List<string> FontNameList { get; }

            #endregion // [ String List Data Source ]

            #region [ MaxFont Data Source ]

            /// <summary>
            /// Upper bound that CanEnlargeSelectedLayer applies after flooring the per-box limit.
            /// </summary>
            int ApplicationMaxFontSize { get; }

            #endregion // [ MaxFont Data Source ]

            #region [ Per Form Data Source ]

            #region [ Needs - Input or Compent validator ]

            bool textEditInChain { get; }

            #endregion // [ Needs - Input or Compent validator ]

            #region [ Needs - Input ]

            #region [ WriteableTextSet ]

            /// <summary>
            /// Read-only flag; the form can query it but cannot set it through this interface.
            /// </summary>
            bool WriteableTextSet
            {
                get;
            }



            #endregion // [ WriteableTextSet ]

            #region [ ShouldPlayAudio ]

            bool ShouldPlayAudio
            {
                get;
            }

            #endregion [ ShouldPlayAudio ]

			  #region [ ShouldPlayEditPanelAudio ]

            /// <summary>
            /// Unlike ShouldPlayAudio, this flag can also be set through the interface.
            /// </summary>
            bool ShouldPlayEditPanelAudio
            {
                get;
				set;
            }

            #endregion [ ShouldPlayEditPanelAudio ]

            #region [ ColorEnabled ]

            /// <summary>
            /// The Enabled flags that follow each have both get and set, so either side can switch
            /// a tool on or off.
            /// </summary>
            bool ColorEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ SizeUpEnabled ]

            bool SizeUpEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ SizeDownEnabled ]

            bool SizeDownEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ EditTextEnabled ]

            bool EditTextEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ AddTextEnabled ]

            bool AddTextEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ DeleteTextEnabled ]

            bool DeleteTextEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ FontEnabled ]

            bool FontEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ PositionEnabled ]

            bool PositionEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ AlignmentEnabled ]

            bool AlignmentEnabled
            {
                get;
                set;
            }

            #endregion

            #region [ CurrentColor ]

            System.Drawing.Color CurrentColor
            {
                get;
                set;
            }

            #endregion

            #region [ CurrentFont ]

            string CurrentFont
            {
                get;
                set;
            }

            #endregion

            #region [ Justification2 ]

            /// <summary>
            /// Text alignment value exchanged between the form and its controller.
            /// </summary>
            TextJustification Justification2
            {
                get;
                set;
            }

            #endregion

            #region [ EditPicturePanelPage ]

            int EditPicturePanelPage
            {
                get;
                set;
            }

            #endregion

            #region [ CardUsage ]

            MGCHelper.Usage CardUsage
            {
                get;
            }

            #endregion

            #region [ PextTextHolesOnCurrentCardFace ]

            /// <summary>
            /// Indexes of the text holes on the card face that is currently shown.
            /// </summary>
            List<int> TextHolesOnCurrentCardFace
            {
                get;
            }

            #endregion

            #region [ ActiveImageROI ]

            RectangleF ActiveImageROI
            {
                get;
                set;
            }

            #endregion

            #region [ PlaceHolderROI ]

            RectangleF PlaceHolderROI
            {
                get;
            }

            #endregion

            #region [ PreviewSize ]

            /// <summary>
            /// Set-only: the form pushes its preview size to the controller and never reads it
            /// back.
            /// </summary>
            Size PreviewSize
            {
                set;
            }

            #endregion

            #region [ AutoPopupPicturesPanelOnEntry ]

            bool AutoPopupPicturesPanelOnEntry
            {
                get;
                set;
            }

            #endregion

            #region [ MorePicturesPanelVisible ]

            bool MorePicturesPanelVisible
            {
                get;
                set;
            }

            #endregion

            #endregion [ Needs - Input ]

            #region [ Needs - State ]

            #region [ NeedText ]

            bool NeedText
            {
                get;
            }

            #endregion [ NeedText ]

            #region [ HasBorder ]

            /// <summary>
            /// Declared as a method rather than a property, so callers must invoke it each time
            /// they need the answer.
            /// </summary>
            bool HasBorder();

            #endregion // [ HasBorder ]

            #region [ DisplayCreativeCategoryPath ]

            string DisplayCreativeCategoryPath
            {
                get;
            }

            #endregion

            #region [ FloatingImageHolesMax ]

            int FloatingImageHolesMax
            {
                get;
            }

            #endregion

            #region [ NumberFixedImageHolesOnPage ]

            /// <summary>
            /// Takes a face index, so the count can be asked for any face, not only the current
            /// one.
            /// </summary>
            int NumberFixedImageHolesOnPage ( int faceIndex );

            #endregion

            #region [ SuggestedTextAreasOnCurrentPage ]

            int SuggestedTextAreasOnCurrentPage
            {
                get;
            }

            #endregion

            #region [ FloatingImageHolesOnCurrentPage ]

            int FloatingImageHolesOnCurrentPage
            {
                get;
            }

            #endregion

            #region [ CurrentCardFaceIndex ]

            /// <summary>
            /// Settable, so the controller can switch the face being shown.
            /// </summary>
            int CurrentCardFaceIndex
            {
                get;
                set;
            }

            #endregion



            #endregion // [ NeedState ]

            #region [ Needs - Input Output ]

            #region [ CurrentLayer ]

            /// <summary>
            /// Layer index that both the form and the controller may read and change.
            /// </summary>
            int CurrentLayer
            {
                get;
                set;
            }

            #endregion

            #region [ CurrentCardFace ]

            IGreetingCardFace CurrentCardFace
            {
                get;
            }

            #endregion

            #region [ CardClass ]

            MGCHelper.CardClass CardClass
            {
                get;
            }

            #endregion

            #region [ CardOrientation ]

            MGCHelper.Orientation CardOrientation
            {
                get;
            }

            #endregion

            #region [ CreativesLoaded ]

            /// <summary>
            /// Raised by the controller with no arguments, matching CreativesLoadedHandler.
            /// </summary>
            event CreativesLoadedHandler CreativesLoaded;

            #endregion

            #endregion [ Needs - Input Output ]

            #region [ Needs - Output ]

            #region [ Active Content Hole Empty ]

            bool ActiveContentHoleEmpty
            {
                get;
            }

            #endregion

            #region [ Active Content Hole ]

            /// <summary>
            /// Settable index of the hole being worked on; ActiveContentHoleEmpty reports whether
            /// that hole has content.
            /// </summary>
            int ActiveContentHole
            {
                get;
                set;
            }

            #endregion

            #region [ ImageHoleEmpty ]

            /// <summary>
            /// Per-hole check taking a hole index.
            /// </summary>
            bool ImageHoleEmpty ( int imageHole );

            #endregion

            #region [ NextEmptyImageHole ]

            int NextEmptyImageHole
            {
                get;
            }

            #endregion

            #region [ MaxPicturesPerPage ]

            int MaxPicturesPerPage
            {
                get;
            }

            #endregion

            #region [ Holes ]

            /// <summary>
            /// Hole descriptions from the composition editor for the face that is currently shown.
            /// </summary>
            List<ImaCompositionEditor.HoleInfo> HoleInfosForCurrentCardFace
            {
                get;
            }

            #endregion

            #region [ CurrentProductItems ]

            List<IProductItem> CurrentProductItems
            {
                get;
            }

            #endregion

            #region [ CurrentProductCompoundInput ]

            IProductCompoundInput CurrentProductCompoundInput
            {
                get;
            }

            #endregion


            #endregion [ Needs - Output ]

            #region [ Methods - Output ]

            #region [ Method BritContPictureEdit ]

            void BritContPictureEdit();

            #endregion // [ Method BritContPictureEdit ]

            #region [ Method PetEyePictureEdit ]

            void PetEyePictureEdit();

            #endregion // [ Method PetEyePictureEdit ]

            #region [ Method RedEyePictureEdit ]

            void RedEyePictureEdit();

            #endregion // [ Method RedEyePictureEdit ]

            #region [ Method SepiaPictureEdit ]

            void SepiaPictureEdit();

            #endregion // [ Method SepiaPictureEdit ]

            #region [ Method RetouchPictureEdit ]

            void RetouchPictureEdit();

            #endregion // [ Method RetouchPictureEdit ]

            #region [ Method ZoomCropPictureEdit ]

            void ZoomCropPictureEdit();

            #endregion // [ Method ZoomCropPictureEdit ]

            #region [ Method ColorAdjustPictureEdit ]

            void ColorAdjustPictureEdit();

            #endregion // [ Method ColorAdjustPictureEdit ]

            #region [ Method ColorRestoreEdit ]

            void ColorRestoreEdit();

            #endregion // [ Method ColorRestoreEdit ]

            #region [ Method RotatePicture ]

            void RotatePicture();

            #endregion // [ Method RotatePicture ]

            #region [ Method DeletePictureFromPage ]

            void DeletePictureFromPage();

            #endregion

            #region [ Method EnhancePictureEdit ]

            void EnhancePictureEdit();

            #endregion

            #region [ Method NavigateEditText ]

            void NavigateEditText();

            #endregion

            #region [ Method NavigateAddText ]

            void NavigateAddText();

			
            #endregion

            #region [ Method NavigateAddWriteableText ]

            /// <summary>
            /// Unlike NavigateAddText, this takes the writable layer to add.
            /// </summary>
            void NavigateAddWriteableText( IEditableLayer2 writeableLayer );

            #endregion

            #region [ Populate Methods ]

            #region [ Method LoadCreatives ]

            /// <summary>
            /// Returns a bool result; the callers decide what a false result means.
            /// </summary>
            bool LoadCreatives();

            #endregion

            #region [ Method GetUserPictures ]

            void GetUserPictures ();

            #endregion

            #region [ Method AddPictureToPage ]

            /// <summary>
            /// Both this and ReplacePictureOnPage take a page index rather than using the current
            /// page.
            /// </summary>
            void AddPictureToPage(int pageIndex);

            #endregion

            #region [ Method ReplacePictureOnPage ]

            void ReplacePictureOnPage(int pageIndex);

            #endregion

            #region [ Method SwapPicturesInPage ]

            /// <summary>
            /// Exchanges two pictures on the given page, identified by their picture infos.
            /// </summary>
            void SwapPicturesInPage ( int pageIndex,
                CreativePictureInfo sourcePicture,
                CreativePictureInfo destPicture );

            #endregion

            #region [ Method GetHoleRectangle ]

            /// <summary>
            /// Returns the rectangle of the hole with the given index.
            /// </summary>
            Rectangle GetHoleRectangle ( int holeIndex );

            #endregion

            #region [ Method AddOneToCurrentLayer ]

            void AddOneToCurrentLayer ();

            #endregion
			
			   #region [ Method GetNumberOfPicturesOnCurrentPage ]

            int GetNumberOfPicturesOnCurrentPage ();

            #endregion

            #region [ Method GetNumberOfPicturesOnPage ]

            int GetNumberOfPicturesOnPage ( int pageIndex );

            #endregion

            #endregion [ Populate Methods ]

            #region [ Clear Out ]

            /// <summary>
            /// Clears the controller's state for the whole form.
            /// </summary>
            void ClearOutEverything ();

            #endregion

            #region [ Methods - Transitions + Entry/Exit ]

            #region [ EnteringForm ]

            void EnteringForm ();

            #endregion

            #region [ ShouldShowForm ]

            /// <summary>
            /// Returns a ViewChange that tells the form whether to show itself or go to another
            /// view.
            /// </summary>
            ViewChange ShouldShowForm ();

            #endregion

            #region [ ShowViews ]

            bool ShowViews();

            #endregion

            #endregion [ Methods - Transitions + Entry/Exit ]

            #endregion // [ Methods - Output ]

            #endregion // [ Per Form Data Source ]

        }

        #endregion // [ Interface IController ]

        #region [ Interface IController2 ]

        /// <summary>
        /// Second controller contract for thumbnail selection. Each per-item member takes a
        /// thumbnail index to ask about video sources, whether frames can be extracted, and a time
        /// string.
        /// </summary>
        public interface IController2
        {
            int NumberOfSelectableThumbnails { get; }
            void ExtractVideoThumbnailClicked(int index);
            bool IsVideoFrameExtractionSupported(int index);
            bool IsVideoSelectable { get; }
            bool IsVideoSource(int index);
            string VideoTime(int index);
            /// <summary>
            /// Index of the image shown first; it is settable, so the form can change it.
            /// </summary>
            int  InitialDisplayImageIndex { get; set; }

        }

        #endregion // [ Interface IController2 ]

    }
}
